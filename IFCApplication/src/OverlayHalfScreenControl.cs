/*
 * Base for screens shown as an overlay on the root form; subclasses override the empty update and
 * button hooks. Initialize must run first, because showing and hiding use the root form of the
 * stored context.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
    public partial class OverlayHalfScreenControl : UserControl, IScreen
    {
        protected AppContext context;


        public virtual void Initialize(AppContext context)
        {
            this.context = context;
        }

        public virtual void ShowScreen()
        {
            // Adds the control only when absent, so repeated calls do nothing. Child index 0 puts
            // it above the form's other controls, at 75 pixels down with a size of 640 by 405.
            if (!context.RootForm.Controls.Contains(this))
            {
                context.RootForm.Controls.Add(this);
                context.RootForm.Controls.SetChildIndex(this, 0);
                this.Location = new System.Drawing.Point(0, 75);
                this.Size = new System.Drawing.Size(640, 405);
            }
        }

        public virtual void HideScreen()
        {
            if (context.RootForm.Controls.Contains(this))
            {
                context.RootForm.Controls.Remove(this);
            }
        }

        public virtual void UpdateScreen(bool isSwitching)
        {
            UpdateScreen();
        }
        public virtual void UpdateScreen()
        {
        }

        public virtual void DisableActionButtons()
        {
        }

        public virtual void EnableActionButtons()
        {
        }
    }
}
