/*
 * Adds the control to the root form when shown and removes it when hidden. It goes to the front
 * unless an overlay is showing.
 */
using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
    public class FullScreenControl : ScreenControl
    {
        public override void ShowScreen()
        {
            this.context.RootForm.Controls.Add(this);
            if (!this.context.RootForm.IsOverlayShowing)
            {
                this.context.RootForm.Controls.SetChildIndex(this, 0);
                return;
            }
            // Index 1 keeps it one step behind the frontmost control. If it is the only child,
            // Count - 1 gives 0.
            this.context.RootForm.Controls.SetChildIndex(this, Math.Min(1, this.context.RootForm.Controls.Count - 1));
        }

        public override void HideScreen()
        {
            this.context.RootForm.Controls.Remove(this);
        }
    }
}
