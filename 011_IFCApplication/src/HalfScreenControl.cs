/*
 * Base UserControl for half screens, with virtual Initialize taking the AppContext, show, hide,
 * update with or without force, and action button disabling and enabling. Each body is empty, so
 * subclasses override only the steps they use.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
  [Microsoft.CompactFramework.Design.DesktopCompatible(true)]
  public class HalfScreenControl : UserControl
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

    protected override void Dispose(bool disposing)
    {
    }
  }
}
