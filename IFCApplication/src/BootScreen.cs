using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IFCApplication
{
    /// <summary>
    /// Boot screen control for the IFC Application
    /// </summary>
    public class BootScreen : ScreenControl
    {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBoxBackground;
		private MobileUI.FluidSquareProgress fluidProgress;
        private MobileUI.FluidLabel licenseLabel;

        /// <summary>
        /// Constructor
        /// </summary>
        public BootScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Attaches this control to its parent (around which it will be resized)
        /// and makes the control visible
        /// </summary>
        public override void ShowScreen()
        {
            //Attach this control to the root form when is made visible
            context.RootForm.Controls.Add(this);
            // Index 0 puts this screen at the front of the root form's z-order, so it draws over
            // any other screen already attached.
            context.RootForm.Controls.SetChildIndex(this, 0);
        }

        /// <summary>
        /// Detaches this control from its parent and hides it.
        /// This does not dispose this control (and hence, this 
        /// object is completely reusable).
        /// </summary>
        public override void HideScreen()
        {
            // The animation is stopped before detaching. ShowScreen does not restart it; only
            // UpdateScreen starts it again while the context is busy.
            fluidProgress.StopProgress();
            context.RootForm.Controls.Remove(this);
        }

        /// <summary>
        /// Check context for update - may be called from other threads
        /// </summary>
        public override void UpdateScreen()
        {
            // BootLicense shows only the notice. Every other state shows the progress view
            // instead.
            switch (context.ScreenState)
            {
                case ScreenStates.BootLicense:

                    fluidProgress.Visible = false;
                    licenseLabel.Visible = true;

                    break;

                // BootInit has no body of its own and falls through to the default branch.
                case ScreenStates.BootInit:

                default:

                    fluidProgress.Visible = true;
                    licenseLabel.Visible = false;

                    //Handle Progress
                    if (context.IsBusy && !fluidProgress.IsProgressRunning)
                    {
                        fluidProgress.StartProgress();
                    }
                    else if (!context.IsBusy && fluidProgress.IsProgressRunning)
                    {
                        fluidProgress.StopProgress();
                    }

                    break;
            }
            
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BootScreen));
            this.pictureBoxBackground = new System.Windows.Forms.PictureBox();
            this.fluidProgress = new MobileUI.FluidSquareProgress();
            this.licenseLabel = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // pictureBoxBackground
            // 
            this.pictureBoxBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxBackground.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBackground.Image")));
            this.pictureBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxBackground.Name = "pictureBoxBackground";
            this.pictureBoxBackground.Size = new System.Drawing.Size(640, 480);
            // 
            // fluidProgress
            // 
            this.fluidProgress.BackColor = System.Drawing.Color.White;
            this.fluidProgress.BackgroundBitmap = null;
            this.fluidProgress.Dimensions = new System.Drawing.Size(9, 6);
            this.fluidProgress.Location = new System.Drawing.Point(180, 286);
            this.fluidProgress.Name = "fluidProgress";
            this.fluidProgress.Size = new System.Drawing.Size(269, 153);
            this.fluidProgress.Spacer = 3;
            this.fluidProgress.TabIndex = 3;
            this.fluidProgress.Text = "fluidSquareProgress1";
            // 
            // licenseLabel
            // 
            this.licenseLabel.BackColor = System.Drawing.Color.White;
            this.licenseLabel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.licenseLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.licenseLabel.IsError = false;
            this.licenseLabel.IsRemind = true;
            this.licenseLabel.Location = new System.Drawing.Point(132, 338);
            this.licenseLabel.Name = "licenseLabel";
            this.licenseLabel.Size = new System.Drawing.Size(381, 42);
            this.licenseLabel.TabIndex = 5;
            this.licenseLabel.Text = "Some Pelmemex IFC Controllers  and associated IFCs may be licensed under Caltech,Ca" +
                "liper and Harvard";
            this.licenseLabel.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // BootScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.licenseLabel);
            this.Controls.Add(this.fluidProgress);
            this.Controls.Add(this.pictureBoxBackground);
            this.Name = "BootScreen";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
