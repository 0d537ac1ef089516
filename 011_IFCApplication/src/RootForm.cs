/*
 * The main form: it exposes the master mode overlay and whether an overlay is showing. It declares
 * screen switching and updates, slave and master overlays, action buttons, confirm screens,
 * keyboard text input, font smoothing and font loading. Every body is empty and both getters
 * return defaults.
 */
using System;
using System.Windows.Forms;

namespace IFCApplication
{
  public class RootForm : Form
  {
    public MasterModeScreen MasterModeOverlay { get {return default(IFCApplication.MasterModeScreen);} }
    public bool IsOverlayShowing { get {return default(System.Boolean);} }

    public void DestroyTimer()
    {
    }

    public void UpdateScreen()
    {
    }

    public void SwitchScreen(Screens scr)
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

    public void SwitchMasterScreen(Screens scr)
    {
    }

    public void DisableActionButtons()
    {
    }

    public void EnableActionButtons()
    {
    }

    public void ShowConfirmScreen(string text, string caption)
    {
    }
    
    public void ShowConfirmScreen(string text, string caption, string noShowCaption, string yesClick, string noClick, string yesShowClick)
    {
    }

    /// <summary>
    /// Takes the keyboard mode as a string rather than as MobileUI.KeyboardMode.
    /// </summary>
    public void InputText(string mode)
    {
    }

    /// <summary>
    /// Each further overload adds one parameter: a private-value character, then whether input is
    /// allowed. The validators in this program implement MobileUI.IKeyboardValidator.
    /// </summary>
    public void InputText(MobileUI.KeyboardMode mode, string title, string value, MobileUI.IKeyboardValidator validator)
    {
    }

    public void InputText(MobileUI.KeyboardMode mode, string title, string value, MobileUI.IKeyboardValidator validator, string privateValueCharacter)
    {
    }

    public void InputText(MobileUI.KeyboardMode mode, string title, string value, MobileUI.IKeyboardValidator validator, string privateValueCharacter, bool isInputAllowed)
    {
    }

    public void HideKeyboard()
    {
    }

    public void ActiveFontSmoothing()
    {
    }

    public void DeactiveFontSmoothing()
    {
    }

    /// <summary>
    /// Static, so it can be called without a form instance.
    /// </summary>
    public static void AddFont(string path)
    {
    }

    protected override void Dispose(bool disposing)
    {
    }
  }
}
