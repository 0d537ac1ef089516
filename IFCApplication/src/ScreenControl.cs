using System;
using System.Windows.Forms;

namespace IFCApplication
{
	/// <summary>
	/// Base for screens hosted in the root panel; unlike HalfScreenControl, it sets no position or
	/// z-order when shown.
	/// </summary>
	public class ScreenControl : System.Windows.Forms.UserControl, IScreen
	{
		protected AppContext context;

		#region IScreen Members

        /// <summary>
        ///  Initializes the screen by storing the application context
        /// </summary>
		/// <param name="context">Application context</param>
		public virtual void Initialize(AppContext context)
		{
			// ShowScreen and HideScreen depend on this field, so Initialize must be called first.
			this.context = context;
		}

		/// <summary>
		/// Shows the screen in the root panel.
		/// </summary>
		public virtual void ShowScreen()
		{
            // Whatever bounds the screen already has are kept unchanged; only adding it to the
            // panel makes it visible.
            context.RootPanel.Controls.Add(this);
        }

		/// <summary>
		/// Removes the screen from the root panel.
		/// </summary>
		public virtual void HideScreen()
		{
            context.RootPanel.Controls.Remove(this);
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
            // Checks only top-level children, so any FluidButton placed inside a container is left
            // unchanged.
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

		#endregion
	}
}
