/*
 * Base UserControl with virtual Initialize taking the AppContext, ShowScreen, HideScreen,
 * UpdateScreen with and without force, and action button control, each with an empty body.
 * FullScreenControl and BootScreen derive from it.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
  [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
  public class ScreenControl : UserControl
  {
    public virtual void Initialize(AppContext ctx)
    {
    }

    public virtual void ShowScreen()
    {
    }

    public virtual void HideScreen()
    {
    }

    public virtual void UpdateScreen(bool force)
    {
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
