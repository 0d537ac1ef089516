/*
 * An asynchronous environment whose methods share names and parameters with RootForm's: screen
 * switching, confirm screens, action buttons, screen updates and the slave and master overlays.
 * Every body is empty, so nothing reaches the form.
 */
namespace IFCApplication
{
  public class GUI : StateMachine.AsynchronousEnvironment
  {
    public void SwitchScreen(Screens scr)
    {
    }

    public void SwitchMasterScreen(Screens scr)
    {
    }

    /// <summary>
    /// Takes the same ScreenStates type that AppContext.ScreenState accepts.
    /// </summary>
    public void SwitchScreen(Screens scr, ScreenStates state)
    {
    }

    public void ShowConfirmScreen(string text, string caption)
    {
    }

    /// <summary>
    /// Adds a caption for the no-show choice and three strings named for the yes, no and yes-show
    /// clicks.
    /// </summary>
    public void ShowConfirmScreen(string text, string caption, string noShowCaption, string yesClick, string noClick, string yesShowClick)
    {
    }
    
    public void EnableActionButtons()
    {
    }

    public void UpdateScreen()
    {
    }

    public void ShowSlaveOverlay()
    {
    }

    public void HideSlaveOverlay()
    {
    }

    public void ShowMasterOverlay()
    {
    }

    public void HideMasterOverlay()
    {
    }
  }
}
