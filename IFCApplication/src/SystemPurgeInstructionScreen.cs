/*
 * Half-screen instructions for a system purge, offering Start and Cancel buttons that append
 * GUIEvents.WizardNextStep or GUIEvents.Cancel to the GUI. Start is enabled only while
 * context.IsPlateIn is true and DisableActionButtons has not been called since the last
 * ShowScreen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;


namespace IFCApplication
{
	/// <summary>
	/// This screen displays instructions to the user for doing a system purge.
	/// </summary>
	public class SystemPurgeInstructionScreen : HalfScreenControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MobileUI.FluidButton startButton;
		private MobileUI.FluidLabel labelCleaning;
		private MobileUI.FluidLabel fluidLabel1;
		private MobileUI.FluidButton cancelButton;
		/// <summary>
		/// Set by DisableActionButtons and cleared by ShowScreen; it keeps Start disabled even when
		/// a plate is in.
		/// </summary>
		private bool startDisabled;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Declarations

		private void InitializeComponent()
		{
            this.startButton = new MobileUI.FluidButton();
            this.labelCleaning = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.cancelButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // startButton
            // 
            this.startButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.startButton.Location = new System.Drawing.Point(270, 292);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(367, 110);
            this.startButton.TabIndex = 1;
            this.startButton.Text = "Start System Cleaning";
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // labelCleaning
            // 
            this.labelCleaning.BackColor = System.Drawing.Color.White;
            this.labelCleaning.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelCleaning.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelCleaning.IsError = false;
            this.labelCleaning.Location = new System.Drawing.Point(82, 86);
            this.labelCleaning.Name = "labelCleaning";
            this.labelCleaning.Size = new System.Drawing.Size(463, 172);
            this.labelCleaning.TabIndex = 2;
            this.labelCleaning.Text = "Put a plate designed for system cleaning on the tray and press \'Start System Purg" +
                "e\' to close the tray and run system purge. When finished, the tray will automa" +
                "tically eject.";
            this.labelCleaning.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(0, 13);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(640, 44);
            this.fluidLabel1.TabIndex = 2;
            this.fluidLabel1.Text = "System Cleaning Instructions";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.cancelButton.Location = new System.Drawing.Point(3, 292);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(196, 110);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "CANCEL";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SystemPurgeInstructionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.labelCleaning);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.startButton);
            this.Name = "SystemPurgeInstructionScreen";
            this.ResumeLayout(false);

		}
		#endregion

		public SystemPurgeInstructionScreen()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		public override void ShowScreen()
		{
			base.ShowScreen();
			startDisabled = false;
			// The flag has just been cleared, so only the plate state matters here.
			startButton.Enabled = context.IsPlateIn;
		}

		public override void UpdateScreen  (bool isSwitching)
		{
			base.UpdateScreen  (isSwitching);
			// For example, with a plate in but after DisableActionButtons, the result is true &&
			// false, so Start stays disabled until the next ShowScreen.
			startButton.Enabled = context.IsPlateIn && !startDisabled;
		}

		public override void DisableActionButtons ()
		{
			base.DisableActionButtons ();
			startDisabled = true;
		}
		
		private void startButton_Click(object sender, System.EventArgs e)
		{
			context.GUI.AppendEvent(GUIEvents.WizardNextStep);
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			context.GUI.AppendEvent(GUIEvents.Cancel);
		}
	}
}
