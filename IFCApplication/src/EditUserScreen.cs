/*
 * Shows one user's details and lets them be changed, using values that the calling screen stores
 * in shared context entries. When the screen is switched in, UpdateScreen reads the pending name,
 * password and email notification entries and fills the labels from them. It also selects the
 * radio button that matches the user's type. The edit buttons only queue events, so other screens
 * change those entries. Save copies the entries and the selected access level onto the User
 * object, then queues SaveUser.
 */
using System;
using System.Text;
using MobileUI;
using IFCInterface;

namespace IFCApplication
{
    public partial class EditUserScreen : HalfScreenControl
    {
        /// <summary>
        /// One radio group for the three access-level buttons; its Value is the UserType of the
        /// checked button.
        /// </summary>
        FluidRadioGroup group = new FluidRadioGroup();

        public EditUserScreen()
        {
            InitializeComponent();

            // Each button carries its UserType as its Value, so group.Value yields a UserType that
            // saveButton_Click casts directly.
            normalRadioButton.Value = UserType.Normal;
            adminRadioButton.Value = UserType.Administrator;
            techRadioButton.Value = UserType.TechnicalSupport;
            group.Buttons.Add(normalRadioButton);
            group.Buttons.Add(adminRadioButton);
            group.Buttons.Add(techRadioButton);
            normalRadioButton.Group = group;
            adminRadioButton.Group = group;
            techRadioButton.Group = group;
        }

        public override void UpdateScreen(bool isSwitching)
        {
            base.UpdateScreen(isSwitching);

            // Labels are refreshed only on switching in, so they show the context entries as they
            // were at that moment.
            if (isSwitching)
            {
                // hide technical support radio
                techRadioButton.Visible = context.CurrentUser.IsTechnicalSupport;
                adminRadioButton.Visible = context.CurrentUser.IsTechnicalSupport || context.CurrentUser.IsAdministrator;

                // The entry must hold a User: user.Type is read below.
                User user = (User)context["EditUser"];

                labelName.Text = (string)context["EditUserName"];
                string pass = (string)context["EditUserPassword"];
                // Masks the password with one filler character per character, so "abc" shows three
                // fillers; a null or empty password shows "[Empty]" instead.
                if (!string.IsNullOrEmpty(pass))
                {
                    char filler = '\u25a0';
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < pass.Length; i++)
                    {
                        sb.Append(filler);
                    }
                    pass = sb.ToString();
                }
                labelPassword.Text = string.IsNullOrEmpty(pass) ? "[Empty]" : pass;
                string emailNotification = (string)context["EditUserEmailNotification"];
                labelEmailNotification.Text = string.IsNullOrEmpty(emailNotification) ? "[No notifications]" : emailNotification;
                group.Value = user.Type;

                // A user not yet in UserManager.Users (a new one from the add flow) gets no name
                // edit, email edit or delete button.
                nameButton.Visible = context.UserManager.Users.Contains(user);
                // Delete is also hidden when the edited user is the one logged in.
                deleteUserButton.Visible = context.UserManager.Users.Contains(user) && (context.CurrentUser != user);
                emailNotificationButton.Visible = context.UserManager.Users.Contains(user);

                normalRadioButton.Visible = true;
                adminRadioButton.Visible = context.CurrentUser.IsTechnicalSupport || context.CurrentUser.IsAdministrator;
                fluidLabelAccessLevel.Visible = true;
                techRadioButton.Visible = context.CurrentUser.IsTechnicalSupport;
            }
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        private void deleteUserButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.DeleteUser);
        }

        /// <summary>
        /// The pending context values are written onto the User object only here, so Cancel leaves
        /// the object unchanged.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            User user = (User)context["EditUser"];
            user.Name = (string)context["EditUserName"];
            user.Password = (string)context["EditUserPassword"];
            user.EmailNotification = (string)context["EditUserEmailNotification"];
            // The group's Value was set from user.Type in UpdateScreen, so it holds a UserType
            // unless the user changed it.
            user.Type = (UserType)group.Value;

            context.Executor.QueueEvent(GUIEvents.SaveUser);
        }

        private void nameButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditUserName);
        }

        private void passwordButton_Click_1(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditPassword);
        }

        private void emailNotificationButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditEmailNotification);
        }
    }
}
