/*
 * Edits network and mail-server settings through shared context values. Each edit button stores a
 * field name under "EditField" and the current value under "EditText", then posts a GUI event, so
 * editing happens outside this screen. On return, UpdateScreen reloads the labels from the "Edit…"
 * context keys. UpdateRebootRequired compares the pending DHCP flag and the address labels with
 * CurrentNetworkSetting and picks the save button's caption. Saving applies any changed address
 * settings, copies the remaining values into NetworkConfiguration, persists both configurations,
 * and then either reboots or posts SaveNetwork.
 */
using System;
using System.Drawing;
using System.Net;
using MobileUI;
using IFCApplication.Native;

namespace IFCApplication
{
	/// <summary>
	/// Network information screen
	/// </summary>
	public partial class NetworkConfigurationScreen : FullScreenControl
	{			
		public NetworkConfigurationScreen()
		{
            // This must run first, because it creates tabSelector, both panels and the radio
            // buttons used below.
            InitializeComponent();

            FluidTabItem tabItem;

            tabItem = new FluidTabItem();
            tabItem.Name = "Network Setting";
            tabItem.Width = 300;
            // Items are added in a fixed order, network at index 0 and server at index 1, and
            // SelectTab depends on these indexes.
            this.tabSelector.Items.Add(tabItem);

            tabItem = new FluidTabItem();
            tabItem.Name = "Server";
            tabItem.Width = 200;
            this.tabSelector.Items.Add(tabItem);

            this.tabSelector.SelectedItem = this.tabSelector.Items[0];
            this.tabSelector.SelectedItemChanged += new EventHandler(tabSelector_SelectedItemChanged);

            this.panelServer.Visible = false;
            // The designer places panelServer at x 640, beside the network panel; moving it to x 0
            // at the same Y overlaps the two panels, so visibility alone decides which one shows.
            this.panelServer.Location = new Point(0, this.panelNetwork.Location.Y);
            this.panelNetwork.Visible = true;

            // UpdateScreen later sets group.Value to one of these IPAddressType values to match
            // the stored DHCP flag.
            this.radioButtonUseDHCP.Value = IPAddressType.Dynamic;
            this.radioButtonUseStaticIP.Value = IPAddressType.Static;

            this.group.Buttons.Add(radioButtonUseDHCP);
            this.group.Buttons.Add(radioButtonUseStaticIP);

            this.radioButtonUseDHCP.Group = group;
            this.radioButtonUseStaticIP.Group = group;
		}
		
        void tabSelector_SelectedItemChanged(object sender, EventArgs e)
        {
            // With no selected item the screen falls back to the network tab instead of passing
            // index -1 to SelectTab.
            if (this.tabSelector.SelectedItem == null)
            {
                this.SelectTab(0);
                return;
            }

            this.SelectTab(this.tabSelector.Items.IndexOf(this.tabSelector.SelectedItem));
        }

        /// <summary>
        /// Index 0 shows the network panel and 1 shows the server panel; any other valid index
        /// changes only the selected tab, and an out-of-range index throws from Items[index].
        /// </summary>
        void SelectTab(int index)
        {
            this.tabSelector.SelectedItem = this.tabSelector.Items[index];

            if (index == 0)
            {
                panelNetwork.Visible = true;
                panelServer.Visible = false;
            }
            else
            if (index == 1)
            {
                panelNetwork.Visible = false;
                panelServer.Visible = true;
            }
        }

        void UpdateRebootRequired()
        {
            bool enableDHCP = (bool)context["EnableDHCP"];

            if (enableDHCP != context.CurrentNetworkSetting.EnableDHCP ||
                context.CurrentNetworkSetting.IPAddress.ToString() != this.labelIPAddress.Text ||
                (context.CurrentNetworkSetting.DNS != null ? context.CurrentNetworkSetting.DNS.ToString() : "") != this.labelDNSAddress.Text ||
                context.CurrentNetworkSetting.Mask.ToString() != this.labelMask.Text)
            {
                this.saveButton.Text = "SAVE & REBOOT";
            }
            else
            {
                this.saveButton.Text = "SAVE";
            }
        }

        public override void UpdateScreen(bool isSwitching)
        {
            base.UpdateScreen(isSwitching);
            
            // Labels are reloaded only when the screen is entered; other refreshes only recompute
            // the save caption.
            if (isSwitching)
            {
                this.panelServer.Visible = false;
                this.panelServer.Location = new Point(0, this.panelNetwork.Location.Y);
                this.panelNetwork.Visible = true;

                object editField = context["EditField"];

                if (editField == null)
                    this.SelectTab(0);
                else
                {
                    string currentEditField = (string)editField;

                    // Any field name with the "MailServer" prefix, including "MailServerTestMail"
                    // set by the test button, returns the user to the server tab; every other
                    // field returns to the network tab.
                    if (currentEditField.StartsWith("MailServer"))
                    {
                        this.SelectTab(1);
                    }
                    else
                    {
                        this.SelectTab(0);
                    }
                }

                // These casts expect the context keys to be set before the screen is shown; a
                // missing "EnableDHCP" makes the bool cast throw.
                this.labelIPAddress.Text = (string)context["EditIPAddress"];
                this.labelMask.Text = (string)context["EditMaskAddress"];

                bool enableDHCP = (bool)context["EnableDHCP"];
                this.group.Value = enableDHCP ? IPAddressType.Dynamic : IPAddressType.Static;
                
                // Under DHCP the address and mask cannot be edited, so their edit buttons are
                // hidden.
                this.editIPButton.Visible = !enableDHCP;
                this.editMaskButton.Visible = !enableDHCP;

                this.labelDNSAddress.Text = (string)context["EditDNSAddress"];

                // A chained assignment sets all four Topaz controls to the same visibility as
                // IsTopazEnabled.
                this.testTopazButton.Visible = this.fluidLabel5.Visible = 
                    this.editTopazIPButton.Visible = this.labelTopazIPAddress.Visible = 
                    context.SoftwareConfiguration.IsTopazEnabled;

                this.labelTopazIPAddress.Text = (string)context["EditTopazAddress"];
                this.labelNetworkName.Text = (string)context["EditNetworkName"];

                string mailServerAddress = (string)context["EditMailServerAddress"];
                // The placeholders are display-only; save reads the mail values from context, not
                // from these labels, so placeholder text is never stored.
                this.labelMailServerAddress.Text = String.IsNullOrEmpty(mailServerAddress) ? "[Do not use]" : mailServerAddress;

                this.labelMailServerPort.Text = ((int)context["EditMailServerPort"]).ToString();

                mailServerAddress = (string)context["EditMailServerUsername"];
                this.labelMailServerUsername.Text = String.IsNullOrEmpty(mailServerAddress) ? "[Empty]" : mailServerAddress;

                mailServerAddress = (string)context["EditMailServerFrom"];
                this.labelMailServerFrom.Text = String.IsNullOrEmpty(mailServerAddress) ? "[Same as username]" : mailServerAddress;

                mailServerAddress = (string)context["EditMailServerPassword"];
                this.labelMailServerPassword.Text = String.IsNullOrEmpty(mailServerAddress) ? "[Empty]" : mailServerAddress;
            }

            this.UpdateRebootRequired();
        }

		private void backButton_Click(object sender, EventArgs e)
		{
            context.GUI.AppendEvent(GUIEvents.Cancel);
		}

        private void saveButton_Click(object sender, EventArgs e)
        {
            bool rebootRequired = false;

            try
            {
                bool enableDHCP = (bool)context["EnableDHCP"];

                // Address settings are written and applied only when the same comparison used by
                // UpdateRebootRequired finds a change.
                if (enableDHCP != context.CurrentNetworkSetting.EnableDHCP ||
                    context.CurrentNetworkSetting.IPAddress.ToString() != this.labelIPAddress.Text ||
                    (context.CurrentNetworkSetting.DNS != null ? context.CurrentNetworkSetting.DNS.ToString() : "") != this.labelDNSAddress.Text ||
                    context.CurrentNetworkSetting.Mask.ToString() != this.labelMask.Text)
                {
                    rebootRequired = true;

                    context.CurrentNetworkSetting.EnableDHCP = enableDHCP;
                    // With DHCP on, only the flag is stored; the previous IP, mask and DNS values
                    // remain in the setting.
                    if (!context.CurrentNetworkSetting.EnableDHCP)
                    {
                        // IPAddress.Parse throws FormatException for text such as "[Undefined]";
                        // the catch below turns that into an EditNetworkError event.
                        context.CurrentNetworkSetting.IPAddress = IPAddress.Parse(this.labelIPAddress.Text);
                        context.CurrentNetworkSetting.Mask = IPAddress.Parse(this.labelMask.Text);                        
                        // An empty DNS label is stored as null rather than parsed.
                        context.CurrentNetworkSetting.DNS = this.labelDNSAddress.Text == "" ? null : IPAddress.Parse(this.labelDNSAddress.Text);
                    }
                    // Apply runs before the configurations are saved, so a later exception leaves
                    // the applied settings in place while the error event is raised.
                    context.CurrentNetworkSetting.Apply();
                }

                // The network name and Topaz address come from the labels, while the mail settings
                // below come from context values.
                context.NetworkConfiguration.NetworkName = this.labelNetworkName.Text;
                context.NetworkConfiguration.TopazDatabaseAddress = this.labelTopazIPAddress.Text;

                context.NetworkConfiguration.MailServerPort = (int)context["EditMailServerPort"];
                context.NetworkConfiguration.MailServerAddress = (string)context["EditMailServerAddress"];
                context.NetworkConfiguration.MailServerUsername = (string)context["EditMailServerUsername"];
                context.NetworkConfiguration.MailServerPassword = (string)context["EditMailServerPassword"];
                context.NetworkConfiguration.MailServerFrom = (string)context["EditMailServerFrom"];

                context.IFC.SaveSoftwareConfiguration();
                context.IFC.SaveNetworkConfiguration();
            }
            catch (Exception ex)
            {
                context.LastError = "There was an exception while trying to save and apply the network settings:\n" + ex.ToString();
                context.LastErrorTitle = "Unable to save and apply network settings";
                context.LastException = ex;
                context.GUI.AppendEvent(GUIEvents.EditNetworkError);
                return;
            }

            // The reboot happens only after both saves have succeeded; with no address change, the
            // GUI receives SaveNetwork instead.
            if (rebootRequired)
                User32.Reboot();
            else
                context.GUI.AppendEvent(GUIEvents.SaveNetwork);
        }

        /// <summary>
        /// "EditField" names the value being edited, and UpdateScreen uses it to pick the tab on
        /// return; "EditText" seeds the editor with the current context value.
        /// </summary>
        private void editIPButton_Click(object sender, EventArgs e)
        {
            context["EditField"] = "IPAddress";
            context["EditText"] = context["EditIPAddress"];
            context.GUI.AppendEvent(GUIEvents.EditNetworkIPAddress);
        }

        private void editMaskButton_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MaskAddress";
            context["EditText"] = context["EditMaskAddress"];
            context.GUI.AppendEvent(GUIEvents.EditNetworkMaskAddress);
        }

        private void editDNSButton_Click(object sender, EventArgs e)
        {
            context["EditField"] = "DNSAddress";
            context["EditText"] = context["EditDNSAddress"];
            context.GUI.AppendEvent(GUIEvents.EditNetworkDNSAddress);
        }

        private void editTopazIPButton_Click(object sender, EventArgs e)
        {
            context["EditField"] = "TopazAddress";
            context["EditText"] = context["EditTopazAddress"];
            context.GUI.AppendEvent(GUIEvents.EditTopazAddress);
        }

        /// <summary>
        /// Both radio buttons call this after a click, so it reads the checked state that results
        /// from the click. It stores the flag under "EnableDHCP", where UpdateRebootRequired and
        /// saveButton_Click read it.
        /// </summary>
        public void UpdateDHCP()
        {
            this.editMaskButton.Visible = this.editIPButton.Visible = this.radioButtonUseStaticIP.IsChecked;
            context["EnableDHCP"] = this.radioButtonUseDHCP.IsChecked;
            this.UpdateRebootRequired();
        }

        private void radioButtonUseDHCP_Click(object sender, EventArgs e)
        {
            UpdateDHCP();
        }

        private void radioButtonUseStaticIP_Click(object sender, EventArgs e)
        {
            UpdateDHCP();
        }

        private void editNetworkNameButton_Click(object sender, EventArgs e)
        {
            context["EditField"] = "NetworkName";
            context["EditText"] = context["EditNetworkName"];
            context.GUI.AppendEvent(GUIEvents.EditNetworkName);
        }

        private void editMailServerAddress_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerAddress";
            context["EditText"] = context["EditMailServerAddress"];
            context.GUI.AppendEvent(GUIEvents.EditMailServerAddress);
        }

        private void editMailServerPort_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerPort";
            // The port is stored as an int, so "EditText" holds a boxed int here rather than a
            // string.
            context["EditText"] = context["EditMailServerPort"];
            context.GUI.AppendEvent(GUIEvents.EditMailServerPort);
        }

        private void editMailServerUsername_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerUsername";
            context["EditText"] = context["EditMailServerUsername"];
            context.GUI.AppendEvent(GUIEvents.EditMailServerUsername);
        }

        private void editMailServerPassword_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerPassword";
            context["EditText"] = context["EditMailServerPassword"];
            context.GUI.AppendEvent(GUIEvents.EditMailServerPassword);
        }

        /// <summary>
        /// No "EditText" is set; the "MailServer" prefix keeps the server tab selected when the
        /// screen is shown again.
        /// </summary>
        private void testMailServerSettings_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerTestMail";
            context.GUI.AppendEvent(GUIEvents.TestMailServer);
        }

        private void testTopazButton_Click(object sender, EventArgs e)
        {
            // This field name lacks the "MailServer" prefix, so returning to the screen selects
            // the network tab.
            context["EditField"] = "TestTopazAddress";

            // The test uses the label text, which can differ from the saved TopazDatabaseAddress
            // until save is pressed.
            string databaseAddress = this.labelTopazIPAddress.Text;
            TopazDatabase db = new TopazDatabase(context);
            bool isConnected = false;

            // The test runs inside the click handler, and any exception from it is reported as a
            // failed connection.
            try
            {
                isConnected = db.Test(databaseAddress);
            }
            catch
            {
                isConnected = false;
            }

            if (isConnected)
                context.GUI.AppendEvent(GUIEvents.TestTopazDatabaseSuccess);
            else
                context.GUI.AppendEvent(GUIEvents.TestTopazDatabaseError);
        }

        private void editMailServerFrom_Click(object sender, EventArgs e)
        {
            context["EditField"] = "MailServerFrom";
            context["EditText"] = context["EditMailServerFrom"];
            context.GUI.AppendEvent(GUIEvents.EditMailServerFrom);
        }
    }
}
