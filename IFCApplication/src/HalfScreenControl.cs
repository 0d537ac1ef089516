using System;
using System.Drawing;
using System.Windows.Forms;

namespace IFCApplication
{
	/// <summary>
	/// Base for screens that occupy the lower part of the root form below a 75-pixel top strip, as
	/// opposed to ScreenControl, which fills the root panel.
	/// </summary>
	public class HalfScreenControl : System.Windows.Forms.UserControl, IScreen
	{
        protected AppContext context;
		private System.ComponentModel.IContainer components;

		public HalfScreenControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        ///  Initializes the screen by storing the application context
        /// </summary>
        /// <param name="context">Application context</param>
        public virtual void Initialize(AppContext context)
        {
            // Every other member reads this field, so Initialize must run before ShowScreen or
            // HideScreen.
            this.context = context;
        }

        /// <summary>
        /// Shows the screen in the lower part of the root form.
        /// </summary>
        public virtual void ShowScreen()
        {
            context.RootForm.Controls.Add(this);
            // Location and size are set here as well as in the designer, so the screen always
            // fills 640x405 from y=75 down to the bottom of a 480-pixel-high form.
            this.Location = new System.Drawing.Point(0, 75);
            this.Size = new System.Drawing.Size(640, 405);
            //Make sure the overlay is on top
            if (!context.RootForm.IsOverlayShowing)
            {
                // Index 0 is the front of the z-order, so the screen is drawn over any other child
                // of the root form.
                context.RootForm.Controls.SetChildIndex(this, 0);
            }
            else
            {
                // With the overlay showing, index 1 places this screen just beneath the control at
                // index 0; Math.Min keeps the index valid when this screen is the only child.
                context.RootForm.Controls.SetChildIndex(this, Math.Min(1, context.RootForm.Controls.Count - 1));
            }
        }

		/// <summary>
		/// Removes the screen from the root form.
		/// </summary>
		public virtual void HideScreen()
		{
            context.RootForm.Controls.Remove(this);
		}

		/// <summary>
		/// Called when the screen becomes active. The screen should
		/// update its buttons and/or text fields to reflect the current
		/// system state.
		/// </summary>
        /// <param name="isSwitching">True when returning from another editing context</param>
		public virtual void UpdateScreen(bool isSwitching)
		{
            UpdateScreen();
		}

        /// <summary>
        /// Called when the screen becomes active. The screen should
        /// update its buttons and/or text fields to reflect the current
        /// system state.
        /// </summary>
        public virtual void UpdateScreen()
        {
        }

        /// <summary>
        /// Called to disable action buttons before an operation occurs.
        /// </summary>
        public virtual void DisableActionButtons()
        {
            // Only direct children are visited; FluidButtons nested inside panels or other
            // containers keep their enabled state.
            foreach (Control c in Controls)
            {
                if (c is MobileUI.FluidButton)
                {
                    c.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Called after an operation to re-enable action buttons.
        /// </summary>
        public virtual void EnableActionButtons()
        {
            foreach (Control c in Controls)
            {
                if (c is MobileUI.FluidButton)
                {
                    c.Enabled = true;
                }
            }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // HalfScreenControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "HalfScreenControl";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
