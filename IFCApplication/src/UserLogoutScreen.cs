/*
 * Half-screen with LOG OFF and BACK buttons: BACK queues GUIEvents.Cancel, and LOG OFF queues a
 * logout followed by a status update on the executor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;
using ScriptEngine;
using StateMachine;


namespace IFCApplication
{
	public class UserLogoutScreen : HalfScreenControl
	{
		private System.ComponentModel.IContainer components;
		private MobileUI.FluidButton fluidButtonBack;
		private MobileUI.FluidButton fluidButtonLogout;

		public UserLogoutScreen()
		{
			InitializeComponent();
		}

		private void fluidButtonBack_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Cancel);
		}

		private void fluidButtonLogout_Click(object sender, System.EventArgs e)
		{
			// Logout is queued ahead of UpdateStatus so the status refresh is handled after the
			// logout event.
			context.Executor.QueueEvent(GUIEvents.LogoutUser);
			context.Executor.QueueEvent(IFCEvents.UpdateStatus);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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


		private void InitializeComponent()
		{
            this.fluidButtonBack = new MobileUI.FluidButton();
            this.fluidButtonLogout = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // fluidButtonBack
            // 
            this.fluidButtonBack.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonBack.Location = new System.Drawing.Point(3, 302);
            this.fluidButtonBack.Name = "fluidButtonBack";
            this.fluidButtonBack.Size = new System.Drawing.Size(200, 100);
            this.fluidButtonBack.TabIndex = 3;
            this.fluidButtonBack.Text = "BACK";
            this.fluidButtonBack.Click += new System.EventHandler(this.fluidButtonBack_Click);
            // 
            // fluidButtonLogout
            // 
            this.fluidButtonLogout.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonLogout.Location = new System.Drawing.Point(170, 81);
            this.fluidButtonLogout.Name = "fluidButtonLogout";
            this.fluidButtonLogout.Size = new System.Drawing.Size(300, 110);
            this.fluidButtonLogout.TabIndex = 3;
            this.fluidButtonLogout.Text = "LOG OFF";
            this.fluidButtonLogout.Click += new System.EventHandler(this.fluidButtonLogout_Click);
            // 
            // UserLogoutScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidButtonLogout);
            this.Controls.Add(this.fluidButtonBack);
            this.Name = "UserLogoutScreen";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);

		}
	}
}
