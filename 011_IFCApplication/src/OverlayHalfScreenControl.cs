/*
 * A UserControl with the same seven virtual members as HalfScreenControl, each with an empty body,
 * but without deriving from it. Code typed to one therefore cannot hold the other;
 * MasterModeScreen derives from this one.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
  [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
  public class OverlayHalfScreenControl : UserControl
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
