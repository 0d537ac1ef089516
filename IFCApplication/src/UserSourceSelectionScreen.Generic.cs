/*
 * Lets the user choose whether user accounts come from the Topaz database or stay local, recording
 * the choice in the shared context and appending a GUI event for the next state. On the Topaz path
 * it first fetches the user list and replaces the manager's Topaz users. If the fetch throws, it
 * stores the error text and title in the context, raises a database error event and leaves the
 * user source unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileUI;
using StateMachine;

namespace IFCApplication
{
    /// <summary>
    /// Screen for choosing where the users come from
    /// </summary>
    public partial class UserSourceSelectionScreen : HalfScreenControl
    {
        /// <summary>
        /// Create an instance of the class
        /// </summary>
        public UserSourceSelectionScreen()
        {
            InitializeComponent();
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

        #region generic
        private void fluidButtonCancel_Click(object sender, EventArgs e)
        {
            context.GUI.AppendEvent(GUIEvents.Cancel);
        }

        private void fluidButtonTopaz_Click(object sender, EventArgs e)
        {
            try
            {
                // GetUsers runs before Clear, so a failed fetch leaves the existing Topaz user
                // list intact.
                List<TopazUser> users = context.TopazDatabase.GetUsers();
                context.UserManager.TopazUsers.Clear();
                context.UserManager.TopazUsers.AddRange(users);
            }
            catch (Exception ex)
            {
                context.LastError = ex.Message;
                context.LastErrorTitle = "Unable to get users from Topaz database";
                context.GUI.AppendEvent(IFCEvents.DatabaseError);
                return;
            }
            context["UserSource"] = "Topaz";
            context.UserManager.WasUpdated = true;
            context.GUI.AppendEvent(GUIEvents.TopazUsers);
        }

        private void fluidButtonLocal_Click(object sender, EventArgs e)
        {
            // Null, not a string, marks the local source; WasUpdated is set on both paths.
            context["UserSource"] = null;
            context.UserManager.WasUpdated = true;
            context.GUI.AppendEvent(GUIEvents.LocalUsers);
        }
        #endregion   
    }
}
