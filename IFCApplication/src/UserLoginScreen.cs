/*
 * Shows a paged grid of users to choose for login, draws each entry itself and queues login events
 * when one is clicked. ShowScreen rebuilds the list only when the user manager reports an update.
 * It lists local users, or, when the UserSource entry is "Topaz", the Topaz users plus any
 * unlocked support accounts. Technical support accounts stay hidden unless the current user is
 * technical support or the blank lower-right panel is pressed more than five times after the
 * screen is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MobileUI;

using IFCApplication.Properties;

namespace IFCApplication
{
	public class UserLoginScreen : HalfScreenControl, IItemDraw
    {
		/// <summary>
		/// DrawItem reuses this one StringFormat and resets its horizontal alignment on every draw.
		/// </summary>
		StringFormat formatting;

		private System.ComponentModel.IContainer components;
        private MobileUI.FluidButton fluidButtonBack;
        private MobileUI.FluidPagedList userList;
        /// <summary>
        /// This panel is the same white as the screen, so nothing marks it; it is used only to
        /// count presses.
        /// </summary>
        private System.Windows.Forms.Panel panelSecret;
        private MobileUI.FluidLabel fluidLabel1;

        private bool isUnlocked = false;
        /// <summary>
        /// Counts the presses on panelSecret and is reset to zero each time the screen is shown.
        /// </summary>
        private int nbSecretEvents = 0;

        public UserLoginScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			formatting = new StringFormat();
			formatting.Alignment = System.Drawing.StringAlignment.Center;
			formatting.LineAlignment = System.Drawing.StringAlignment.Center;

            // Setting Drawer to this makes the list render its entries through DrawItem below.
            userList.Drawer = this;
            userList.ItemClicked += new MobileUI.ItemClickEventHandler(userList_ItemClicked);
		}

        void userList_ItemClicked(object sender, MobileUI.ItemClickArgs e)
        {
            // The clicked item is stored under LoginUser before LoginUser and then UpdateStatus
            // are queued.
            context["LoginUser"] = e.Data;
            context.Executor.QueueEvent(GUIEvents.LoginUser);
            context.Executor.QueueEvent(IFCEvents.UpdateStatus);
        }

        public override void ShowScreen()
        {
            base.ShowScreen();

            // The unlock state is reset on each show and depends only on the current user's role.
            if (context.CurrentUser.IsTechnicalSupport)            
            {
                isUnlocked = true;
            }
            else
            {
                isUnlocked = false;
            }

            nbSecretEvents = 0;

            // When no update is reported, the existing items are kept as they are, including any
            // added by an earlier unlock.
            if (context.UserManager.WasUpdated)
            {
                userList.Items.Clear();
                
                // A missing UserSource entry, or any value other than "Topaz", selects the local
                // user list.
                if (context["UserSource"] == null || ((string)context["UserSource"]) != "Topaz")
                {
                    foreach (User user in context.UserManager.Users)
                    {
                        if (user.Type != UserType.TechnicalSupport || context.CurrentUser.IsTechnicalSupport || isUnlocked)
                        {
                            userList.Items.Add(user);
                        }
                    }
                }
                else
                {
                    foreach (User user in context.UserManager.Users)
                    {
                        if (user.Type == UserType.TechnicalSupport && isUnlocked)
                        {
                            userList.Items.Add(user);
                        }
                    }

                    // Every Topaz user is appended after the local support accounts.
                    foreach (TopazUser user in context.UserManager.TopazUsers)
                    {
                        userList.Items.Add(user);
                    }
                }
                
                userList.UpdateItems();
            }
        }

        public void DrawItem (Graphics g, int width, int height, object data)
		{
			User user = data as User;

			if (user != null)
			{
                MobileUI.Resources.DrawScaledGraphicalItem(MobileUI.GraphicalItemType.ButtonTypeB, 0, g, new Rectangle(0, 0, width, height));

                // For a Topaz user, the icon is drawn at x 18 and offset by 16 above the middle,
                // so an image 32 pixels tall is centred; at a height of 100 its top is at 34. The
                // name is then left-aligned starting at x 58. Other users are centred across the
                // full width.
                if (user is TopazUser)
                {
                    g.DrawImage(IFCApplication.Properties.Resources.topaz_32pix, 18, height / 2 - 16);

                    formatting.Alignment = StringAlignment.Near;
                    MobileUI.Resources.DrawString(this, g, user.Name, userList.Font, MobileUI.Resources.Brush(MobileUI.Resources.BrushNames.Black), new RectangleF(58, 0, width - 58, height), formatting);                    
                }
                else
                {
                    formatting.Alignment = StringAlignment.Center;
                    MobileUI.Resources.DrawString(this, g, user.Name, userList.Font, MobileUI.Resources.Brush(MobileUI.Resources.BrushNames.Black), new RectangleF(0, 0, width, height), formatting);
                }
            }
        }

		private void fluidButtonBack_Click(object sender, System.EventArgs e)
		{
            context.Executor.QueueEvent(GUIEvents.Cancel);
		}

        private void panelSecret_MouseDown(object sender, MouseEventArgs e)
        {
            if (isUnlocked)
            {
                return;
            }

            nbSecretEvents++;

            // The sixth press, when the count reaches 6 and exceeds 5, unlocks the list. The
            // Contains check stops duplicates from being added, and any later presses return
            // early.
            if (nbSecretEvents > 5)
            {
                isUnlocked = true;


                foreach (User user in context.UserManager.Users)
                {
                    if (user.Type == UserType.TechnicalSupport && !userList.Items.Contains(user))
                    {
                        userList.Items.Add(user);
                    }
                }

                userList.UpdateItems();
            }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.userList = new FluidPagedList();
            this.fluidButtonBack = new MobileUI.FluidButton();
            this.panelSecret = new System.Windows.Forms.Panel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // userList
            // 
            this.userList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(88)))), ((int)(((byte)(164)))));
            this.userList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.userList.GridSize = new System.Drawing.Size(2, 2);
            this.userList.Location = new System.Drawing.Point(0, 40);
            this.userList.Name = "userList";
            this.userList.Size = new System.Drawing.Size(640, 240);
            this.userList.Spacer = 4;
            this.userList.TabIndex = 3;
            // 
            // fluidButtonBack
            // 
            this.fluidButtonBack.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidButtonBack.Location = new System.Drawing.Point(3, 302);
            this.fluidButtonBack.Name = "fluidButtonBack";
            this.fluidButtonBack.Size = new System.Drawing.Size(200, 100);
            this.fluidButtonBack.TabIndex = 2;
            this.fluidButtonBack.Text = "BACK";
            this.fluidButtonBack.Click += new System.EventHandler(this.fluidButtonBack_Click);
            // 
            // panelSecret
            // 
            this.panelSecret.BackColor = System.Drawing.Color.White;
            this.panelSecret.Location = new System.Drawing.Point(517, 302);
            this.panelSecret.Name = "panelSecret";
            this.panelSecret.Size = new System.Drawing.Size(120, 100);
            this.panelSecret.MouseDown += new MouseEventHandler(panelSecret_MouseDown);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.Location = new System.Drawing.Point(3, 3);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(634, 31);
            this.fluidLabel1.TabIndex = 4;
            this.fluidLabel1.Text = "Select a user to login";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // UserLoginScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.panelSecret);
            this.Controls.Add(this.userList);
            this.Controls.Add(this.fluidButtonBack);
            this.Name = "UserLoginScreen";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
