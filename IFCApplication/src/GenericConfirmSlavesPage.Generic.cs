using System;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
    /// <summary>
    /// Screen for simply confirming something
    /// </summary>
    public partial class GenericConfirmSlavesPage : MasterModePage
    {
        /// <summary>
        /// Initializes the screen
        /// </summary>
        public GenericConfirmSlavesPage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Set the UI text
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            // A missing key falls back to fixed text so the page never shows text left over from a
            // previous showing.
            if (context["SlavesConfirmInfo"] != null)
            {
                // The cast requires the context value to be a string; any other type throws here.
                labelInfo.Text = (string)context["SlavesConfirmInfo"];
            }
            else
            {
                labelInfo.Text = "Confirm";
            }

            if (context["SlavesConfirmDescription"] != null)
            {
                labelDescription.Text = (string)context["SlavesConfirmDescription"];
            }
            else
            {
                labelDescription.Text = "";
            }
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

        /// <summary>
        /// Button OK Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click_1(object sender, EventArgs e)
        {
            // Only queues the event; the controller decides what happens, so the page itself
            // starts nothing.
            context.Executor.QueueEvent(MasterGUIEvents.Acknowledge);
        }

        /// <summary>
        /// Button Cancel Clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(MasterGUIEvents.Cancel);
        }


    }
}
