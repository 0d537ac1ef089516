using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MobileUI;
using StateMachine;
namespace IFCApplication
{
	public class EjectLoadSlavesPage : MasterModePage
	{
		private IContainer components;

        private FluidButton fluidButton2;
        private FluidButton fluidButton1;
        private FluidButton backButton;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.fluidButton2 = new MobileUI.FluidButton();
            this.fluidButton1 = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // fluidButton2
            // 
            this.fluidButton2.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButton2.Location = new System.Drawing.Point(180, 3);
            this.fluidButton2.Name = "fluidButton2";
            this.fluidButton2.Size = new System.Drawing.Size(280, 100);
            this.fluidButton2.TabIndex = 35;
            this.fluidButton2.Text = "EJECT";
            this.fluidButton2.Click += new System.EventHandler(this.fluidButton2_Click);
            // 
            // fluidButton1
            // 
            this.fluidButton1.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButton1.Location = new System.Drawing.Point(180, 109);
            this.fluidButton1.Name = "fluidButton1";
            this.fluidButton1.Size = new System.Drawing.Size(280, 100);
            this.fluidButton1.TabIndex = 36;
            this.fluidButton1.Text = "LOAD";
            this.fluidButton1.Click += new System.EventHandler(this.fluidButton1_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 222);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(207, 100);
            this.backButton.TabIndex = 33;
            this.backButton.Text = "<< BACK";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // EjectLoadSlavesPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidButton2);
            this.Controls.Add(this.fluidButton1);
            this.Controls.Add(this.backButton);
            this.Name = "EjectLoadSlavesPage";
            this.Size = new System.Drawing.Size(640, 325);
            this.ResumeLayout(false);

		}
		#endregion
        public EjectLoadSlavesPage()
            : base()
        {
            InitializeComponent();
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            context.GUI.AppendEvent(MasterGUIEvents.Cancel);
        }

        private void fluidButton2_Click(object sender, EventArgs e)
        {
            UDPExecuteMessage m = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "QueueEvent", IFCEvents.Eject);
            context.SendUDPRequestMessage(m);
            context.SendUDPRequestMessage(m);
            context.Executor.QueueEvent(IFCEvents.Eject);
            context.Executor.QueueEvent(MasterGUIEvents.SlavesEject);
        }

        private void fluidButton1_Click(object sender, EventArgs e)
        {
            UDPExecuteMessage m = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "QueueEvent", IFCEvents.Load);
            context.SendUDPRequestMessage(m);
            context.SendUDPRequestMessage(m);
            context.Executor.QueueEvent(IFCEvents.Load);
            context.Executor.QueueEvent(MasterGUIEvents.SlavesLoad);
        }
	}
}
