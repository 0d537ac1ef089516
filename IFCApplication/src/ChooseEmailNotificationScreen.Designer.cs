using System;
using System.Drawing;
using System.Windows.Forms;

using IFCInterface;
using MobileUI;


namespace IFCApplication
{
	public class ChooseEmailNotificationScreen : HalfScreenControl
	{
		private System.ComponentModel.IContainer components;
		private FluidButton emailAddressButton;
		private FluidButton smsAddressButton;
		private FluidButton backButton;

		public ChooseEmailNotificationScreen()
		{
			InitializeComponent();
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Cancel);
		}

		#region Component Designer generated code
        private void emailAddressButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditEmailNotification);
        }

        private void smsAddressButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditSMSNotification);
        }
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Code that the Windows Form designer generated
		private void InitializeComponent()
        {
            this.emailAddressButton = new MobileUI.FluidButton();
            this.smsAddressButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // emailAddressButton
            // 
            this.emailAddressButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.emailAddressButton.Location = new System.Drawing.Point(130, 19);
            this.emailAddressButton.Name = "emailAddressButton";
            this.emailAddressButton.Size = new System.Drawing.Size(381, 120);
            this.emailAddressButton.TabIndex = 5;
            this.emailAddressButton.Text = "BY EMAIL ADDRESS";
            this.emailAddressButton.Click += new System.EventHandler(this.emailAddressButton_Click);
            // 
            // smsAddressButton
            // 
            this.smsAddressButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.smsAddressButton.Location = new System.Drawing.Point(130, 163);
            this.smsAddressButton.Name = "smsAddressButton";
            this.smsAddressButton.Size = new System.Drawing.Size(381, 120);
            this.smsAddressButton.TabIndex = 4;
            this.smsAddressButton.Text = "BY PHONE NUMBER AND CARRIER";
            this.smsAddressButton.Click += new System.EventHandler(this.smsAddressButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 302);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 3;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // ChooseEmailNotificationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.emailAddressButton);
            this.Controls.Add(this.smsAddressButton);
            this.Controls.Add(this.backButton);
            this.Name = "ChooseEmailNotificationScreen";
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
