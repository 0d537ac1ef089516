using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
    /// <summary>
    /// Screen for editing a script
    /// </summary>
    public partial class EditScriptScreen : HalfScreenControl
    {
        /// <summary>
        /// Creates an instance of the class
        /// </summary>
        public EditScriptScreen()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Updates the UI with the currently selected script
        /// </summary>
        /// <param name="isSwitching">Flag indicating the screen is being displayed</param>
        public override void UpdateScreen(bool isSwitching)
        {
            base.UpdateScreen(isSwitching);
            // Labels refresh only when the screen is switched to, so a rename made while it stays
            // visible shows after the next switch.
            if (isSwitching)
            {
                // The script must be placed in the context before this screen is switched to; a
                // missing entry makes the cast yield null and the next line throws.
                Script script = (Script)context["EditScript"];
                labelName.Text = script.Name;
                // Both null and empty descriptions show the placeholder rather than a blank area.
                if (string.IsNullOrEmpty(script.Description))
                {
                    labelDescription.Text = "[No Description]";
                }
                else
                {
                    labelDescription.Text = script.Description;
                }
            }
        }
        /// <summary>
        /// Go back to previous screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }
       
        /// <summary>
        /// Begin the prompting for the new name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nameButton_Click(object sender, EventArgs e)
        {
            // Renaming is handed to the state machine, which runs the prompt for the new name.
            context.Executor.QueueEvent(GUIEvents.EditScriptName);
        }
        /// <summary>
        /// Delete the current script
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteScriptButton_Click(object sender, EventArgs e)
        {
            // No confirmation is asked here; the delete is only queued as an event for the state
            // machine.
            context.Executor.QueueEvent(GUIEvents.DeleteScript);
        }
        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">Flag to determine if it is disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
