/*
 * Presents the tools menu as a half-screen page of buttons, each of which queues a GUI event on
 * the context's executor rather than doing the work itself. ShowScreen first places the page
 * through the base class, then shows or hides buttons by the current user's role. Handlers that
 * open an editor first copy current values into named context entries and then queue the event, so
 * the entries are filled before the event is queued. The network handler queues an error event
 * instead when the adapter settings cannot be loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MobileUI;

using IFCApplication.Properties;

namespace IFCApplication
{
	public class ToolsScreen : HalfScreenControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// The buttons sit in a grid of three columns at x 3, 211 and 427 and four rows about 101
        /// pixels apart, filling the 640 by 405 area that HalfScreenControl gives the page.
        /// </summary>
        private MobileUI.FluidButton changeDateTime;
        private MobileUI.FluidButton userButton;
        private MobileUI.FluidButton scriptButton;
        private MobileUI.FluidButton settingButton;
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidButton manualButton;
        private MobileUI.FluidButton passwordButton;
        private MobileUI.FluidButton exportLogButton;
        private MobileUI.FluidButton fluidButtonNetwork;
        private MobileUI.FluidButton groupModeButton;
        private MobileUI.FluidButton cleanButton;


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.changeDateTime = new MobileUI.FluidButton();
            this.userButton = new MobileUI.FluidButton();
            this.scriptButton = new MobileUI.FluidButton();
            this.settingButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.manualButton = new MobileUI.FluidButton();
            this.passwordButton = new MobileUI.FluidButton();
            this.exportLogButton = new MobileUI.FluidButton();
            this.fluidButtonNetwork = new MobileUI.FluidButton();
            this.groupModeButton = new MobileUI.FluidButton();
            this.cleanButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // changeDateTime
            // 
            this.changeDateTime.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.changeDateTime.Location = new System.Drawing.Point(427, 104);
            this.changeDateTime.Name = "changeDateTime";
            this.changeDateTime.Size = new System.Drawing.Size(210, 95);
            this.changeDateTime.TabIndex = 0;
            this.changeDateTime.Text = "Change Date/Time";
            this.changeDateTime.Click += new System.EventHandler(this.changeDateTime_Click);
            // 
            // userButton
            // 
            this.userButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.userButton.Location = new System.Drawing.Point(211, 206);
            this.userButton.Name = "userButton";
            this.userButton.Size = new System.Drawing.Size(210, 95);
            this.userButton.TabIndex = 0;
            this.userButton.Text = "Manage Users";
            this.userButton.Click += new System.EventHandler(this.userButton_Click);
            // 
            // scriptButton
            // 
            this.scriptButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.scriptButton.Location = new System.Drawing.Point(427, 205);
            this.scriptButton.Name = "scriptButton";
            this.scriptButton.Size = new System.Drawing.Size(210, 95);
            this.scriptButton.TabIndex = 0;
            this.scriptButton.Text = "Manage Scripts";
            this.scriptButton.Click += new System.EventHandler(this.scriptButton_Click);
            // 
            // settingButton
            // 
            this.settingButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.settingButton.Location = new System.Drawing.Point(3, 104);
            this.settingButton.Name = "settingButton";
            this.settingButton.Size = new System.Drawing.Size(200, 95);
            this.settingButton.TabIndex = 0;
            this.settingButton.Text = "Settings";
            this.settingButton.Click += new System.EventHandler(this.settingButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 307);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 95);
            this.backButton.TabIndex = 0;
            this.backButton.Text = "BACK";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // manualButton
            // 
            this.manualButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.manualButton.Location = new System.Drawing.Point(427, 306);
            this.manualButton.Name = "manualButton";
            this.manualButton.Size = new System.Drawing.Size(210, 95);
            this.manualButton.TabIndex = 0;
            this.manualButton.Text = "Manual Control";
            this.manualButton.Click += new System.EventHandler(this.manualButton_Click);
            // 
            // passwordButton
            // 
            this.passwordButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.passwordButton.Location = new System.Drawing.Point(3, 3);
            this.passwordButton.Name = "passwordButton";
            this.passwordButton.Size = new System.Drawing.Size(200, 95);
            this.passwordButton.TabIndex = 0;
            this.passwordButton.Text = "Edit User";
            this.passwordButton.Click += new System.EventHandler(this.passwordButton_Click);
            // 
            // exportLogButton
            // 
            this.exportLogButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.exportLogButton.Location = new System.Drawing.Point(427, 4);
            this.exportLogButton.Name = "exportLogButton";
            this.exportLogButton.Size = new System.Drawing.Size(210, 95);
            this.exportLogButton.TabIndex = 0;
            this.exportLogButton.Text = "Export Log";
            this.exportLogButton.Click += new System.EventHandler(this.exportLogButton_Click);
            // 
            // fluidButtonNetwork
            // 
            this.fluidButtonNetwork.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidButtonNetwork.Location = new System.Drawing.Point(211, 105);
            this.fluidButtonNetwork.Name = "fluidButtonNetwork";
            this.fluidButtonNetwork.Size = new System.Drawing.Size(210, 95);
            this.fluidButtonNetwork.TabIndex = 0;
            this.fluidButtonNetwork.Text = "Network Settings";
            this.fluidButtonNetwork.Click += new System.EventHandler(this.fluidButtonNetwork_Click);
            // 
            // groupModeButton
            // 
            this.groupModeButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.groupModeButton.Location = new System.Drawing.Point(3, 205);
            this.groupModeButton.Name = "groupModeButton";
            this.groupModeButton.Size = new System.Drawing.Size(200, 95);
            this.groupModeButton.TabIndex = 0;
            this.groupModeButton.Text = "Group Mode";
            this.groupModeButton.Click += new System.EventHandler(this.groupModeButton_Click);
            // 
            // cleanButton
            // 
            this.cleanButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.cleanButton.Location = new System.Drawing.Point(211, 4);
            this.cleanButton.Name = "cleanButton";
            this.cleanButton.Size = new System.Drawing.Size(210, 95);
            this.cleanButton.TabIndex = 1;
            this.cleanButton.Text = "Clean System";
            this.cleanButton.Click += new System.EventHandler(this.cleanButton_Click);
            // 
            // ToolsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.cleanButton);
            this.Controls.Add(this.fluidButtonNetwork);
            this.Controls.Add(this.settingButton);
            this.Controls.Add(this.exportLogButton);
            this.Controls.Add(this.manualButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.groupModeButton);
            this.Controls.Add(this.scriptButton);
            this.Controls.Add(this.userButton);
            this.Controls.Add(this.passwordButton);
            this.Controls.Add(this.changeDateTime);
            this.Name = "ToolsScreen";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// InitializeComponent must run here because ShowScreen and the handlers use the buttons it
        /// creates.
        /// </summary>
        public ToolsScreen()
		{
			InitializeComponent();
		}

        public override void ShowScreen()
        {
            // The base call adds the page to the root form and sets its position and z-order;
            // visibility is set only afterwards.
            base.ShowScreen();

            passwordButton.Visible = context.IsLoggedIn;
            // Date/time, users, scripts, group mode and network need an administrator, manual
            // control needs technical support, and settings and export log are always shown.
            changeDateTime.Visible = context.CurrentUser.IsAdministrator;
            userButton.Visible = context.CurrentUser.IsAdministrator;
            scriptButton.Visible = context.CurrentUser.IsAdministrator;
            settingButton.Visible = true;
            exportLogButton.Visible = true;
            groupModeButton.Visible = fluidButtonNetwork.Visible = context.CurrentUser.IsAdministrator;
            manualButton.Visible = context.CurrentUser.IsTechnicalSupport;
        }

		private void changeDateTime_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.EditDateTime);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Cancel);
		}

		private void userButton_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.ManagerUsers);
		}

		private void passwordButton_Click(object sender, System.EventArgs e)
		{
            // Without a current user, nothing is copied and no event is queued.
            if (context.CurrentUser == null)
            {
                return;
            }

            // The editor gets the user object plus separate copies of its password, name and
            // notification flag, along with EditUserOwner set to true.
            context["EditUser"] = context.CurrentUser;
            context["EditUserPassword"] = context.CurrentUser.Password;
            context["EditUserName"] = context.CurrentUser.Name;
            context["EditUserEmailNotification"] = context.CurrentUser.EmailNotification;
            context["EditUserOwner"] = true;
            context.Executor.QueueEvent(GUIEvents.EditPassword);
        }

		private void scriptButton_Click(object sender, System.EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.ManagerScripts);
		}

        private void settingButton_Click(object sender, System.EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.EditSettings);
        }

		private void manualButton_Click(object sender, System.EventArgs e)
		{
            context.Executor.QueueEvent(GUIEvents.EnterManualControl);
		}

        private void exportLogButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.ExportLog);
        }

        private void fluidButtonNetwork_Click(object sender, EventArgs e)
        {
            try            
            {
                // A null result and an exception both set an error title and message and queue
                // EditNetworkError; only the exception path also stores LastException, and both
                // return before any Edit entry is written.
                context.CurrentNetworkSetting = NetworkSetting.Load();
                if (context.CurrentNetworkSetting == null)
                {
                    context.LastErrorTitle = "Unable to find network adapters";
                    context.LastError = "No network adapters could be found";
                    context.Executor.QueueEvent(GUIEvents.EditNetworkError);
                    return;
                }
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Unable to get network adapters";
                context.LastError = "There was an error while accessing network adapters";
                context.LastException = ex;
                context.Executor.QueueEvent(GUIEvents.EditNetworkError);
                return;
            }

            context["EnableDHCP"] = context.CurrentNetworkSetting.EnableDHCP;
            // The addresses are stored as strings; a null DNS becomes an empty string.
            context["EditIPAddress"] = context.CurrentNetworkSetting.IPAddress.ToString();
            context["EditMaskAddress"] = context.CurrentNetworkSetting.Mask.ToString();
            context["EditDNSAddress"] = context.CurrentNetworkSetting.DNS != null ? context.CurrentNetworkSetting.DNS.ToString() : "";
            context["EditTopazAddress"] = context.NetworkConfiguration.TopazDatabaseAddress;
            context["EditNetworkName"] = context.NetworkConfiguration.NetworkName;
            context["EditMailServerAddress"] = context.NetworkConfiguration.MailServerAddress;
            context["EditMailServerPort"] = context.NetworkConfiguration.MailServerPort;
            context["EditMailServerUsername"] = context.NetworkConfiguration.MailServerUsername;
            context["EditMailServerPassword"] = context.NetworkConfiguration.MailServerPassword;
            context["EditMailServerFrom"] = context.NetworkConfiguration.MailServerFrom;
            context.Executor.QueueEvent(GUIEvents.EditNetwork);
        }

        private void groupModeButton_Click(object sender, EventArgs e)
        {
            // The slave check runs first. A slave also stores its Master, a master stores only the
            // membership, and a null or other membership falls back to Single, so only GroupMode
            // is written in every case.
            if(context.GroupMembership != null && context.GroupMembership is SlaveIFC)
            {
                context["SlaveMember"] = context.GroupMembership;
                context["GroupMode"] = GroupMode.Slave;
                context["SlaveMemberMaster"] = (context.GroupMembership as SlaveIFC).Master;
            }
            else if (context.GroupMembership != null && context.GroupMembership is GroupMaster)
            {
                context["MasterMember"] = context.GroupMembership;                
                context["GroupMode"] = GroupMode.Master;
            }
            else
            {
                context["GroupMode"] = GroupMode.Single;
            }
            context.Executor.QueueEvent(GUIEvents.EditGroupMode);
        }

        private void cleanButton_Click(object sender, EventArgs e)
        {
            // ForceFullCleaning is called before the cleaning wizard event is queued.
            context.ForceFullCleaning();
            context.Executor.QueueEvent(GUIEvents.StartCleaningWizard);
        }
	}
}
