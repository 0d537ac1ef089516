/*
 * A single row for one pressure channel: a name label, a reading label, and read and set keys. The
 * control never talks to the sensor itself. Clicking read or set raises ReadPressure or
 * SetPressure with the control as sender, and the handler uses Sensor and then writes the result
 * back through Pressure, which refreshes the label. ReadOnly hides the set key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;
using IFCInterface;

namespace IFCApplication
{
    /// <summary>
    /// UI component for doing pressre setting
    /// </summary>
    public class SinglePressureControl : UserControl
    {
        string         pressureName;
        /// <summary>
        /// Only stored and handed back; nothing in this control reads from or writes to it.
        /// </summary>
        PressureSensor sensor;
        decimal        pressure;
        bool           readOnly;

        #region generated code
        private IContainer components;
        private FluidLabel labelPressureName;
        private FluidSingleKey readButton;
        private FluidSingleKey setButton;
        private FluidLabel fluidLabel1;
        #endregion

        /// <summary>
        /// Releases the resources used by the UserControl.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// generated code for component - Do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.setButton = new MobileUI.FluidSingleKey();
            this.readButton = new MobileUI.FluidSingleKey();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.labelPressureName = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // setButton
            // 
            this.setButton.Location = new System.Drawing.Point(401, 2);
            this.setButton.Name = "setButton";
            this.setButton.Size = new System.Drawing.Size(80, 45);
            this.setButton.TabIndex = 8;
            this.setButton.Text = "set";
            this.setButton.Click += new System.EventHandler(this.setButton_Click);
            // 
            // readButton
            // 
            this.readButton.Location = new System.Drawing.Point(302, 2);
            this.readButton.Name = "readButton";
            this.readButton.Size = new System.Drawing.Size(80, 45);
            this.readButton.TabIndex = 8;
            this.readButton.Text = "read";
            this.readButton.Click += new System.EventHandler(this.readButton_Click);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(141, 0);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(135, 50);
            this.fluidLabel1.TabIndex = 7;
            this.fluidLabel1.Text = "0 psi";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelPressureName
            // 
            this.labelPressureName.BackColor = System.Drawing.Color.White;
            this.labelPressureName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelPressureName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelPressureName.IsError = false;
            this.labelPressureName.Location = new System.Drawing.Point(0, 0);
            this.labelPressureName.Name = "labelPressureName";
            this.labelPressureName.Size = new System.Drawing.Size(135, 50);
            this.labelPressureName.TabIndex = 7;
            this.labelPressureName.Text = "Regulator";
            this.labelPressureName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // SinglePressureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.setButton);
            this.Controls.Add(this.readButton);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.labelPressureName);
            this.Name = "SinglePressureControl";
            this.Size = new System.Drawing.Size(630, 50);
            this.ResumeLayout(false);
        }
    
        /// <summary>
        /// Gets / sets the name to display for the pressure being controller
        /// </summary>
        public string PressureName
        {
            get { return pressureName; }
            set 
            { 
                pressureName = value;
                labelPressureName.Text = value;
            }
        }

        /// <summary>
        /// gets / sets the pressure sensor used for reading / setting
        /// </summary>
        public PressureSensor Sensor
        {
            get { return sensor; }
            set
            {
                sensor = value;
            }
        }

        /// <summary>
        /// Gets / sets the read pressure in PSI
        /// </summary>
        public decimal Pressure
        {
            get { return pressure; }
            set
            {
                pressure = value;
                // The label follows the current culture's decimal format. For example, 12.5m shows
                // as "12.5 psi" where the culture uses a point.
                fluidLabel1.Text = pressure.ToString() + " psi";
            }
        }

        /// <summary>
        /// gets / sets if this is read only mode
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            set 
            {
                readOnly = value;
                // Hiding the key is the only effect, so in read-only mode SetPressure cannot be
                // raised from the UI while reading still works.
                setButton.Visible = !value;
            }
        }

        /// <summary>
        /// Private backing delegates behind the public events below; the click handlers invoke
        /// these directly.
        /// </summary>
        event EventHandler readPressure;
        event EventHandler setPressure;

        /// <summary>
        /// Handler called when the read button is clicked
        /// </summary>
        public event EventHandler ReadPressure
        {
            add { readPressure += value; }
            remove { readPressure -= value; }
        }

        /// <summary>
        /// Handler called when the set button is clicked
        /// </summary>
        public event EventHandler SetPressure
        {
            add { setPressure += value; }
            remove { setPressure -= value; }
        }

        /// <summary>
        /// Makes a new instance of SinglePressureControl
        /// </summary>
        public SinglePressureControl()
        {
            InitializeComponent();
        }

        private void readButton_Click(object sender, EventArgs e)
        {
            // With no subscriber the delegate is null, and the click does nothing. The sender is
            // this control, not the key, so a handler can reach Sensor and Pressure.
            if (readPressure != null)
                readPressure(this, EventArgs.Empty);
        }

        private void setButton_Click(object sender, EventArgs e)
        {
            if (setPressure != null)
                setPressure(this, EventArgs.Empty);
        }
    }
}
