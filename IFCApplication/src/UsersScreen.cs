/*
 * Lists users in a paged list and starts the edit and add flows. Each flow puts the user and its
 * pending name, password and email values into context entries for EditUserScreen, then queues an
 * event. Each list item is drawn by this class as a button with the user's name.
 */
using System;
using MobileUI;
using IFCInterface;
using System.Drawing;

namespace IFCApplication
{
    public partial class UsersScreen : HalfScreenControl, IItemDraw
    {
        public UsersScreen()
        {
            InitializeComponent();
            // Makes this control the list's drawer, so DrawItem paints every item.
            userList.Drawer = this;
            userList.ItemClicked += new ItemClickEventHandler(userList_ItemClicked);
        }

        /// <summary>
        /// Copies the fields into separate entries so edits stay pending until Save writes them
        /// back onto the clicked User.
        /// </summary>
        void userList_ItemClicked(object sender, ItemClickArgs e)
        {
            context["EditUserOwner"] = false;
            context["EditUser"] = e.Data;
            context["EditUserPassword"] = ((User)e.Data).Password;
            context["EditUserName"] = ((User)e.Data).Name;
            context["EditUserEmailNotification"] = ((User)e.Data).EmailNotification;
            context.Executor.QueueEvent(GUIEvents.EditUser);
            
        }

        public override void ShowScreen()
        {
            base.ShowScreen();

            // The list is rebuilt on each show; technical support users appear only to a technical
            // support user.
            userList.Items.Clear();
            foreach (User user in context.UserManager.Users)
                if (user.Type != UserType.TechnicalSupport || context.CurrentUser.IsTechnicalSupport)
                    userList.Items.Add(user);
            userList.UpdateItems();
        }

        #region IItemDraw Members

         public void DrawItem(Graphics g, int width, int height, object data)
        {
            // Items that are not a User draw nothing.
            User user = data as User;
            if (user != null)
            {
                Resources.DrawScaledGraphicalItem(GraphicalItemType.Button, 0, g, new Rectangle(0, 0, width, height));
                Resources.DrawString(this, g, user.Name, userList.Font, Resources.Brush(Resources.BrushNames.Black),
                    new RectangleF(0, 0, width, height), Resources.CenterFormatting);
            }
            
        }
        #endregion

        private void fluidButtonBack_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        private void fluidButtonAddUser_Click(object sender, EventArgs e)
        {
            // The new Normal user is not put into UserManager here, so EditUserScreen hides its
            // name, email and delete buttons.
            context["EditUser"] = new User(UserType.Normal);
            context["EditUserPassword"] = "";
            context["EditUserName"] = "";
            context["EditUserEmailNotification"] = "";
            context.Executor.QueueEvent(GUIEvents.AddUser);
        }
    }
}
