/*
 * Lets the user set the device's local date and time with spinners. ShowScreen loads the current
 * local time and, based on whether the current culture has an AM designator, switches the hour
 * spinner between a 1–12 range with an am/pm spinner and a 0–23 range without one. Changes to year
 * or month keep the day within that month's length. Save turns the spinners back into a 24-hour
 * DateTime, writes it to the device clock, and queues Acknowledge; any failure shows a message and
 * leaves the screen open. Cancel queues Cancel without changing anything.
 */
using System;
using System.Drawing;
using MobileUI;
using StateMachine;
using System.Globalization;
using OpenNETCF.WindowsCE;


namespace IFCApplication
{
    public class DateTimeScreen : HalfScreenControl
    {
        private System.ComponentModel.IContainer components;
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidUpDownSpinner year;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private MobileUI.FluidUpDownSpinner month;
        private System.Windows.Forms.Label label3;
        private MobileUI.FluidUpDownSpinner day;
        private MobileUI.FluidButton saveButton;
        private MobileUI.FluidUpDownSpinner hour;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private MobileUI.FluidUpDownSpinner minute;
        private System.Windows.Forms.Label label6;
        private MobileUI.FluidUpDownSpinner second;
        private MobileUI.FluidUpDownSpinner ampm;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelError;

        public DateTimeScreen()
        {
            InitializeComponent();

            this.ampm.ValueConverter = new IntegerToAMPMConverter();

            // Year changes are routed here too, because February's length depends on the year.
            this.month.ValueChanged += new EventHandler(month_ValueChanged);
            this.year.ValueChanged += new EventHandler(month_ValueChanged);
        }

        void month_ValueChanged(object sender, EventArgs e)
        {
            UpdateDayLimits();
        }

        public override void ShowScreen()
        {
            base.ShowScreen();

            // Clears any message left from an earlier failed save.
            this.labelError.Text = "";

            DateTime now = DateTimeHelper.LocalTime;

            this.year.Value = now.Year;
            this.month.Value = now.Month;
            this.day.Value = now.Day;

            // Called explicitly because setting month or year to its current value may not raise
            // ValueChanged, which would leave the day limit from a different month.
            UpdateDayLimits();

            string AMDesignator = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.AMDesignator;

            // An empty designator is treated as a 24-hour culture: the am/pm spinner is hidden,
            // and saving then uses the hour as it is.
            if (String.IsNullOrEmpty(AMDesignator))
            {
                this.ampm.Visible = false;
                this.hour.Maximum = 23;
                this.hour.Minimum = 0;
                this.hour.Value = now.Hour;
            }
            else
            {
                this.ampm.Visible = true;
                this.hour.Maximum = 12;
                this.hour.Minimum = 1;
                // Example: 00:xx gives 12 with value 0 (AM), 12:xx gives 12 with value 1 (PM), and
                // 15:xx gives 3 with value 1. Saving reverses each of these.
                if (now.Hour == 0)
                {
                    this.hour.Value = 12;
                    this.ampm.Value = 0;
                }
                else if (now.Hour < 12)
                {
                    this.hour.Value = now.Hour;
                    this.ampm.Value = 0;
                }
                else
                {
                    this.hour.Value = now.Hour == 12 ? 12 : now.Hour - 12;
                    this.ampm.Value = 1;
                }
            }

            this.minute.Value = now.Minute;
            this.second.Value = now.Second;
        }

        void UpdateDayLimits()
        {
            // For example, year 2024 and month 2 give 29, while 2023 and 2 give 28.
            this.day.Maximum = System.Globalization.CultureInfo.CurrentCulture.Calendar.GetDaysInMonth(this.year.Value, this.month.Value);
            // Clamps rather than rejects, so going from 31 January to February shows 28 or 29.
            if (this.day.Value > this.day.Maximum)
            {
                this.day.Value = this.day.Maximum;
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            // Leaves the clock untouched; the state machine decides which screen comes next.
            this.context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            int year = this.year.Value;
            int month = this.month.Value;
            int day = this.day.Value;

            int minute = this.minute.Value;
            int second = this.second.Value;
            int hour = this.hour.Value;

            // The am/pm spinner cycles from 0 to 3, so only parity counts. Odd values (PM) add 12
            // except to 12; even values (AM) turn 12 into 0. For example, 5 PM becomes 17 and
            // 12 AM becomes 0.
            if (this.ampm.Visible)
            {
                if ((this.ampm.Value % 2) == 0)
                {
                    if (hour == 12)
                    {
                        hour = 0;
                    }
                }
                else
                {
                    if (hour != 12)
                    {
                        hour = hour + 12;
                    }
                }
            }

            DateTime newDateTime;
            try
            {
                // The constructor throws if the values do not form a real date or time. The catch
                // reports this and returns without touching the clock.
                newDateTime = new DateTime(
                    year,
                    month,
                    day,
                    hour,
                    minute,
                    second);
            }
            catch
            {
                this.labelError.Text = "Date/time is invalid";
                return;
            }

            try
            {
                // Writing the device clock can fail separately from building the value, so it has
                // its own message.
                DateTimeHelper.LocalTime = newDateTime;
            }
            catch (Exception)
            {
                this.labelError.Text = "Unable to update device date/time";
                return;
            }

            // Reached only after both the DateTime was built and the clock was set.
            this.context.Executor.QueueEvent(GUIEvents.Acknowledge);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spinner values and the hour range set here are replaced by ShowScreen. Year is
        /// limited to 2000–2100 and does not wrap; the am/pm spinner wraps through 0 to 3.
        /// </summary>
        private void InitializeComponent()
        {
            this.backButton = new MobileUI.FluidButton();
            this.year = new MobileUI.FluidUpDownSpinner();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.month = new MobileUI.FluidUpDownSpinner();
            this.label3 = new System.Windows.Forms.Label();
            this.day = new MobileUI.FluidUpDownSpinner();
            this.saveButton = new MobileUI.FluidButton();
            this.hour = new MobileUI.FluidUpDownSpinner();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.minute = new MobileUI.FluidUpDownSpinner();
            this.label6 = new System.Windows.Forms.Label();
            this.second = new MobileUI.FluidUpDownSpinner();
            this.ampm = new MobileUI.FluidUpDownSpinner();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 302);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 1;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // year
            // 
            this.year.Cycle = false;
            this.year.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.year.Location = new System.Drawing.Point(73, 0);
            this.year.Maximum = 2100;
            this.year.Minimum = 2000;
            this.year.Name = "year";
            this.year.Size = new System.Drawing.Size(81, 95);
            this.year.Step = 1;
            this.year.TabIndex = 2;
            this.year.Text = "fluidUpDownSpinner1";
            this.year.Value = 2007;
            this.year.ValueConverter = null;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 31);
            this.label1.Text = "Year:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(173, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 31);
            this.label2.Text = "Month:";
            // 
            // month
            // 
            this.month.Cycle = true;
            this.month.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.month.Location = new System.Drawing.Point(255, 0);
            this.month.Maximum = 12;
            this.month.Minimum = 1;
            this.month.Name = "month";
            this.month.Size = new System.Drawing.Size(81, 95);
            this.month.Step = 1;
            this.month.TabIndex = 2;
            this.month.Text = "fluidUpDownSpinner1";
            this.month.Value = 1;
            this.month.ValueConverter = null;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(361, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 31);
            this.label3.Text = "Day:";
            // 
            // day
            // 
            this.day.Cycle = true;
            this.day.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.day.Location = new System.Drawing.Point(423, 0);
            this.day.Maximum = 31;
            this.day.Minimum = 1;
            this.day.Name = "day";
            this.day.Size = new System.Drawing.Size(81, 95);
            this.day.Step = 1;
            this.day.TabIndex = 2;
            this.day.Text = "fluidUpDownSpinner1";
            this.day.Value = 1;
            this.day.ValueConverter = null;
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(437, 302);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(200, 100);
            this.saveButton.TabIndex = 1;
            this.saveButton.Text = "SAVE";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // hour
            // 
            this.hour.Cycle = true;
            this.hour.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.hour.Location = new System.Drawing.Point(72, 140);
            this.hour.Maximum = 12;
            this.hour.Minimum = 1;
            this.hour.Name = "hour";
            this.hour.Size = new System.Drawing.Size(81, 95);
            this.hour.Step = 1;
            this.hour.TabIndex = 2;
            this.hour.Text = "fluidUpDownSpinner1";
            this.hour.Value = 11;
            this.hour.ValueConverter = null;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 171);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 33);
            this.label4.Text = "Time:";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(159, 174);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(14, 29);
            this.label5.Text = ":";
            // 
            // minute
            // 
            this.minute.Cycle = true;
            this.minute.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.minute.Location = new System.Drawing.Point(178, 140);
            this.minute.Maximum = 59;
            this.minute.Minimum = 0;
            this.minute.Name = "minute";
            this.minute.Size = new System.Drawing.Size(81, 95);
            this.minute.Step = 1;
            this.minute.TabIndex = 2;
            this.minute.Text = "fluidUpDownSpinner1";
            this.minute.Value = 56;
            this.minute.ValueConverter = null;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(265, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 29);
            this.label6.Text = ":";
            // 
            // second
            // 
            this.second.Cycle = true;
            this.second.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.second.Location = new System.Drawing.Point(285, 140);
            this.second.Maximum = 59;
            this.second.Minimum = 0;
            this.second.Name = "second";
            this.second.Size = new System.Drawing.Size(81, 95);
            this.second.Step = 1;
            this.second.TabIndex = 2;
            this.second.Text = "fluidUpDownSpinner1";
            this.second.Value = 56;
            this.second.ValueConverter = null;
            // 
            // ampm
            // 
            this.ampm.Cycle = true;
            this.ampm.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.ampm.Location = new System.Drawing.Point(401, 140);
            this.ampm.Maximum = 3;
            this.ampm.Minimum = 0;
            this.ampm.Name = "ampm";
            this.ampm.Size = new System.Drawing.Size(81, 95);
            this.ampm.Step = 1;
            this.ampm.TabIndex = 2;
            this.ampm.Text = "fluidUpDownSpinner1";
            this.ampm.Value = 0;
            this.ampm.ValueConverter = null;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label7.Location = new System.Drawing.Point(86, 238);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 18);
            this.label7.Text = "HOUR";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label8.Location = new System.Drawing.Point(296, 238);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 18);
            this.label8.Text = "SECOND";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.label9.Location = new System.Drawing.Point(190, 238);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 18);
            this.label9.Text = "MINUTE";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelError
            // 
            this.labelError.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(88, 257);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(455, 39);
            // 
            // DateTimeScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.day);
            this.Controls.Add(this.month);
            this.Controls.Add(this.ampm);
            this.Controls.Add(this.second);
            this.Controls.Add(this.minute);
            this.Controls.Add(this.hour);
            this.Controls.Add(this.year);
            this.Name = "DateTimeScreen";
            this.ResumeLayout(false);
        }
    }




}
