/*
 * Gives the state machine an asynchronous environment whose methods change what the operator sees.
 * GUI holds the shared AppContext and forwards each call to context.RootForm, adding no logic of
 * its own except one SwitchScreen overload that first stores a screen state. SlaveEnvironment is
 * an AsynchronousEnvironment with nothing added.
 */
using System;
using System.Windows.Forms;
using StateMachine;

namespace IFCApplication
{
    public class GUI : AsynchronousEnvironment
    {
        private AppContext context;

        public GUI(AppContext context)
            : base()
        {
            this.context = context;
        }

        public void SwitchScreen(Screens newScreen)
        {
            context.RootForm.SwitchScreen(newScreen);
        }

        public void SwitchMasterScreen(Screens newScreen)
        {
            context.RootForm.SwitchMasterScreen(newScreen);
        }

        /// <summary>
        /// ScreenState is written before the switch, so context already holds the new state when
        /// RootForm.SwitchScreen runs. The one-argument overload leaves ScreenState unchanged.
        /// </summary>
        public void SwitchScreen(Screens newScreen, ScreenStates state)
        {
            context.ScreenState = state;
            context.RootForm.SwitchScreen(newScreen);
        }

        public void ShowConfirmScreen(string message, string details)
        {
            context.RootForm.ShowConfirmScreen(message,details);
        }

        /// <summary>
        /// cancelTriggerEvent and okTriggerEvent are event-name strings, passed on unchanged
        /// together with the button labels.
        /// </summary>
        public void ShowConfirmScreen(string message, string details, string cancelButtonLabel, string okButtonLabel, string cancelTriggerEvent, string okTriggerEvent)
        {
            context.RootForm.ShowConfirmScreen(message, details, cancelButtonLabel, okButtonLabel, cancelTriggerEvent, okTriggerEvent);
        }

        public void EnableActionButtons()
        {
            context.RootForm.EnableActionButtons();
        }

        public void UpdateScreen()
        {
            context.RootForm.UpdateScreen();
        }

        public void ShowSlaveOverlay()
        {
            context.RootForm.ShowSlaveOverlay();
        }

        public void HideSlaveOverlay()
        {
            context.RootForm.HideSlaveOverlay();
        }


        public void ShowMasterOverlay()
        {
            context.RootForm.ShowMasterOverlay();
        }

        public void HideMasterOverlay()
        {
            context.RootForm.HideMasterOverlay();
        }
    }

    public class SlaveEnvironment : AsynchronousEnvironment
    {
        public SlaveEnvironment()
            : base()
        {
        }
    }
}
