/*
 * Summarizes a finished run each time it is shown, rebuilding its labels from the context's
 * current script, error list and saved plate temperature; the buttons only queue Eject or
 * Acknowledge on the executor.
 */
using System.Windows.Forms;
using ScriptEngine;
using MobileUI;
namespace IFCApplication
{
	/// <summary>
	/// Shown when a run has ended and the tray is lowered: the script's name, the errors the run
	/// recorded, a hot surface warning when the heater plate is still hot, and EJECT (the tray) or
	/// OK (Acknowledge, back to the closed screen).
	/// </summary>
	public class RunCompleteScreen: HalfScreenControl
	{
		private FluidLabel labelRunStatus;
		private FluidLabel labelErrors;
		private PictureBox pictureBoxHotWarnning;
		private FluidLabel fluidLabelHotWarnning;
		private FluidButton ejectButton;
		private FluidButton okButton;
		public RunCompleteScreen()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			// The warning icon is SlavesDonePage's, the worker run's end page.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlavesDonePage));
			this.labelRunStatus = new MobileUI.FluidLabel();
			this.labelErrors = new MobileUI.FluidLabel();
			this.pictureBoxHotWarnning = new System.Windows.Forms.PictureBox();
			this.fluidLabelHotWarnning = new MobileUI.FluidLabel();
			this.ejectButton = new MobileUI.FluidButton();
			this.okButton = new MobileUI.FluidButton();
			this.SuspendLayout();
			this.labelRunStatus.BackColor = System.Drawing.Color.White;
			this.labelRunStatus.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.labelRunStatus.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			this.labelRunStatus.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelRunStatus.Location = new System.Drawing.Point(4, 0);
			this.labelRunStatus.Size = new System.Drawing.Size(633, 57);
			this.labelRunStatus.Text = "Script completed";
			this.labelErrors.BackColor = System.Drawing.Color.White;
			this.labelErrors.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.labelErrors.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelErrors.VerticalAlignment = System.Drawing.StringAlignment.Near;
			this.labelErrors.IsError = true;
			this.labelErrors.Location = new System.Drawing.Point(4, 60);
			this.labelErrors.Size = new System.Drawing.Size(633, 160);
			this.labelErrors.Text = "";
			this.pictureBoxHotWarnning.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHotWarnning.Image")));
			this.pictureBoxHotWarnning.Location = new System.Drawing.Point(136, 226);
			this.pictureBoxHotWarnning.Size = new System.Drawing.Size(48, 48);
			this.pictureBoxHotWarnning.Visible = false;
			this.fluidLabelHotWarnning.BackColor = System.Drawing.Color.White;
			this.fluidLabelHotWarnning.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.fluidLabelHotWarnning.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			this.fluidLabelHotWarnning.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.fluidLabelHotWarnning.IsError = true;
			this.fluidLabelHotWarnning.Location = new System.Drawing.Point(190, 226);
			this.fluidLabelHotWarnning.Size = new System.Drawing.Size(292, 48);
			this.fluidLabelHotWarnning.Text = "Beware of hot surface of tray!";
			this.fluidLabelHotWarnning.Visible = false;
			this.ejectButton.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
			this.ejectButton.Location = new System.Drawing.Point(3, 283);
			this.ejectButton.Size = new System.Drawing.Size(250, 110);
			this.ejectButton.Text = "EJECT";
			this.ejectButton.Click += new System.EventHandler(this.ejectButton_Click);
			this.okButton.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
			this.okButton.Location = new System.Drawing.Point(387, 283);
			this.okButton.Size = new System.Drawing.Size(250, 110);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.pictureBoxHotWarnning);
			this.Controls.Add(this.fluidLabelHotWarnning);
			this.Controls.Add(this.labelErrors);
			this.Controls.Add(this.labelRunStatus);
			this.Controls.Add(this.ejectButton);
			this.Controls.Add(this.okButton);
			this.Name = "RunCompleteScreen";
			this.ResumeLayout(false);
		}
		
		public override void  ShowScreen()
		{
			base.ShowScreen();
			labelRunStatus.Text = string.Format("{0} - Completed", context.CurrentScript.Name);
			// Each error gets its own line under a header: for example, errors "A" and "B" give
			// "The run reported:\nA\nB". No errors leaves the label blank.
			labelErrors.Text = context.Errors.Count == 0 ? "" : "The run reported:\n" + string.Join("\n", context.Errors.ToArray());
			// The plate temperature is the one read when the run's state was saved.
			bool hot = context.HardwareConfiguration.Heater != null &&
				(decimal)context["SaveIFCStateAnilPlateTemperature"] > context.HardwareConfiguration.Heater.WarnningTemperature;
			// Both warning controls follow the flag on every show, so they hide again once the
			// plate reads at or below the limit. With no heater configured, the saved temperature
			// isn't read at all.
			pictureBoxHotWarnning.Visible = fluidLabelHotWarnning.Visible = hot;
		}
		private void ejectButton_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(IFCEvents.Eject);
		}
		private void okButton_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Acknowledge);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
