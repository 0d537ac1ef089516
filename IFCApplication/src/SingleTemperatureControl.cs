/*
 * A row control that shows a sensor's name and last temperature and turns its read and set button
 * presses into its own events. The owning screen assigns TemperatureName and Sensor and handles
 * ReadTemperature and SetTemperature to work with the hardware. It then pushes the result back
 * through Temprature; the control itself does no reading or setting.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;
using IFCInterface;
using MobileUI;
namespace IFCApplication
{
	/// <summary>
	/// One heater temperature sensor of the manual control screen: its name, the last value read,
	/// and read and set buttons that only raise ReadTemperature and SetTemperature.
	/// </summary>
	public class SingleTemperatureControl: System.Windows.Forms.UserControl
	{
		string temperatureName;
		/// <summary>
		/// Stored for the owner to look up; nothing in this control reads it.
		/// </summary>
		TemperatureSensor sensor;
		event EventHandler readTemperature;
		event EventHandler setTemperature;
		private FluidLabel labelTemperatureName;
		private FluidLabel labelTemperature;
		private FluidSingleKey readButton;
		private FluidSingleKey setButton;
		public SingleTemperatureControl()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelTemperatureName = new MobileUI.FluidLabel();
			this.labelTemperature = new MobileUI.FluidLabel();
			this.readButton = new MobileUI.FluidSingleKey();
			this.setButton = new MobileUI.FluidSingleKey();
			this.SuspendLayout();
			this.labelTemperatureName.BackColor = System.Drawing.Color.White;
			this.labelTemperatureName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labelTemperatureName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelTemperatureName.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelTemperatureName.Location = new System.Drawing.Point(0, 0);
			this.labelTemperatureName.Size = new System.Drawing.Size(135, 50);
			this.labelTemperatureName.Text = "Heater";
			this.labelTemperature.BackColor = System.Drawing.Color.White;
			this.labelTemperature.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labelTemperature.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelTemperature.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelTemperature.Location = new System.Drawing.Point(141, 0);
			this.labelTemperature.Size = new System.Drawing.Size(135, 50);
			this.labelTemperature.Text = "0 °C";
			this.readButton.Location = new System.Drawing.Point(302, 2);
			this.readButton.Size = new System.Drawing.Size(80, 45);
			this.readButton.Text = "read";
			this.readButton.Click += new System.EventHandler(this.readButton_Click);
			this.setButton.Location = new System.Drawing.Point(401, 2);
			this.setButton.Size = new System.Drawing.Size(80, 45);
			this.setButton.Text = "set";
			this.setButton.Click += new System.EventHandler(this.setButton_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.setButton);
			this.Controls.Add(this.readButton);
			this.Controls.Add(this.labelTemperature);
			this.Controls.Add(this.labelTemperatureName);
			this.Name = "SingleTemperatureControl";
			this.Size = new System.Drawing.Size(630, 50);
			this.ResumeLayout(false);
		}
		public string TemperatureName
		{get
			{ return temperatureName; }
		set
			{ temperatureName = value;
			labelTemperatureName.Text = value; }
		}
		public TemperatureSensor Sensor
		{get
			{ return sensor; }
		set
			{ sensor = value; }
		}
		/// <summary>
		/// The temperature shown, in °C.
		/// </summary>
		public decimal Temprature
		{set
			{ labelTemperature.Text = value.ToString() + " °C"; }
		}
		/// <summary>
		/// Read-only hides the set button; reading stays.
		/// </summary>
		public bool ReadOnly
		{set
			{ setButton.Visible = !value; }
		}
		/// <summary>
		/// Custom add and remove accessors; subscribers go wherever these route them.
		/// </summary>
		public event EventHandler ReadTemperature
		{
			add
			{ readTemperature += value; }
			remove
				{ readTemperature -= value; }
		}
		public event EventHandler SetTemperature
		{
			add
			{ setTemperature += value; }
			remove
				{ setTemperature -= value; }
		}
		private void readButton_Click(object sender, EventArgs e)
		{
			// The null check skips the call when nothing is subscribed. The sender is this
			// control, not the button, so a handler shared by several rows can tell which sensor
			// was asked.
			if (readTemperature != null)
				readTemperature(this, EventArgs.Empty);
		}
		private void setButton_Click(object sender, EventArgs e)
		{
			if (setTemperature != null)
				setTemperature(this, EventArgs.Empty);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
