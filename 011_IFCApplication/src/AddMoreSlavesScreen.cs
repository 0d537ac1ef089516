/*
 * A full-screen control derived from FullScreenControl; its constructor, Initialize, ShowScreen,
 * UpdateList and Dispose all have empty bodies.
 */
using System;
using System.Windows.Forms;
using StateMachine;

namespace IFCApplication
{
  public class AddMoreSlavesScreen : FullScreenControl
  {
    public AddMoreSlavesScreen()
    {
    }

    public override void Initialize(AppContext ctx)
    {
    }

    public override void ShowScreen()
    {
    }

    public void UpdateList()
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }
}
