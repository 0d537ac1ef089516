namespace IFCApplication
{
    partial class NetworkConfigurationScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.labelTopazIPAddress = new MobileUI.FluidLabel();
            this.fluidLabel5 = new MobileUI.FluidLabel();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.radioButtonUseStaticIP = new MobileUI.FluidRadioButton();
            this.radioButtonUseDHCP = new MobileUI.FluidRadioButton();
            this.fluidLabel4 = new MobileUI.FluidLabel();
            this.labelIPAddress = new MobileUI.FluidLabel();
            this.labelDNSAddress = new MobileUI.FluidLabel();
            this.fluidLabel8 = new MobileUI.FluidLabel();
            this.labelMask = new MobileUI.FluidLabel();
            this.editIPButton = new MobileUI.FluidSingleKey();
            this.editMaskButton = new MobileUI.FluidSingleKey();
            this.editDNSButton = new MobileUI.FluidSingleKey();
            this.editTopazIPButton = new MobileUI.FluidSingleKey();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.labelNetworkName = new MobileUI.FluidLabel();
            this.editNetworkNameButton = new MobileUI.FluidSingleKey();
            this.tabSelector = new MobileUI.FluidTabSelector();
            this.panelNetwork = new System.Windows.Forms.Panel();
            this.panelServer = new System.Windows.Forms.Panel();
            this.fluidLabel6 = new MobileUI.FluidLabel();
            this.fluidLabel9 = new MobileUI.FluidLabel();
            this.fluidLabel12 = new MobileUI.FluidLabel();
            this.labelMailServerPassword = new MobileUI.FluidLabel();
            this.fluidLabel10 = new MobileUI.FluidLabel();
            this.labelMailServerUsername = new MobileUI.FluidLabel();
            this.fluidLabel7 = new MobileUI.FluidLabel();
            this.testMailServerSettings = new MobileUI.FluidSingleKey();
            this.editMailServerPassword = new MobileUI.FluidSingleKey();
            this.labelMailServerPort = new MobileUI.FluidLabel();
            this.editMailServerUsername = new MobileUI.FluidSingleKey();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.editMailServerPort = new MobileUI.FluidSingleKey();
            this.labelMailServerAddress = new MobileUI.FluidLabel();
            this.editMailServerAddress = new MobileUI.FluidSingleKey();
            this.testTopazButton = new MobileUI.FluidSingleKey();
            this.editMailServerFrom = new MobileUI.FluidSingleKey();
            this.labelMailServerFrom = new MobileUI.FluidLabel();
            this.fluidLabel13 = new MobileUI.FluidLabel();
            this.panelNetwork.SuspendLayout();
            this.panelServer.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(321, 390);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(315, 90);
            this.saveButton.TabIndex = 16;
            this.saveButton.Text = "SAVE & REBOOT";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 390);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 90);
            this.backButton.TabIndex = 15;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // labelTopazIPAddress
            // 
            this.labelTopazIPAddress.BackColor = System.Drawing.Color.White;
            this.labelTopazIPAddress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelTopazIPAddress.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelTopazIPAddress.IsError = false;
            this.labelTopazIPAddress.Location = new System.Drawing.Point(197, 258);
            this.labelTopazIPAddress.Name = "labelTopazIPAddress";
            this.labelTopazIPAddress.Size = new System.Drawing.Size(249, 42);
            this.labelTopazIPAddress.TabIndex = 13;
            this.labelTopazIPAddress.Text = "[Undefined]";
            this.labelTopazIPAddress.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel5
            // 
            this.fluidLabel5.BackColor = System.Drawing.Color.White;
            this.fluidLabel5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel5.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel5.IsError = false;
            this.fluidLabel5.Location = new System.Drawing.Point(23, 258);
            this.fluidLabel5.Name = "fluidLabel5";
            this.fluidLabel5.Size = new System.Drawing.Size(171, 42);
            this.fluidLabel5.TabIndex = 14;
            this.fluidLabel5.Text = "Topaz database  address:";
            this.fluidLabel5.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel3
            // 
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.IsError = false;
            this.fluidLabel3.Location = new System.Drawing.Point(3, 91);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(88, 23);
            this.fluidLabel3.TabIndex = 9;
            this.fluidLabel3.Text = "Address:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // radioButtonUseStaticIP
            // 
            this.radioButtonUseStaticIP.BackColor = System.Drawing.Color.White;
            this.radioButtonUseStaticIP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonUseStaticIP.Group = null;
            this.radioButtonUseStaticIP.IsChecked = false;
            this.radioButtonUseStaticIP.Location = new System.Drawing.Point(23, 45);
            this.radioButtonUseStaticIP.Name = "radioButtonUseStaticIP";
            this.radioButtonUseStaticIP.Size = new System.Drawing.Size(423, 29);
            this.radioButtonUseStaticIP.TabIndex = 8;
            this.radioButtonUseStaticIP.Text = "Use static IP address";
            this.radioButtonUseStaticIP.Value = null;
            this.radioButtonUseStaticIP.Click += new System.EventHandler(this.radioButtonUseStaticIP_Click);
            // 
            // radioButtonUseDHCP
            // 
            this.radioButtonUseDHCP.BackColor = System.Drawing.Color.White;
            this.radioButtonUseDHCP.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonUseDHCP.Group = null;
            this.radioButtonUseDHCP.IsChecked = false;
            this.radioButtonUseDHCP.Location = new System.Drawing.Point(23, 10);
            this.radioButtonUseDHCP.Name = "radioButtonUseDHCP";
            this.radioButtonUseDHCP.Size = new System.Drawing.Size(550, 29);
            this.radioButtonUseDHCP.TabIndex = 7;
            this.radioButtonUseDHCP.Text = "Get IP address dynamically through DHCP";
            this.radioButtonUseDHCP.Value = null;
            this.radioButtonUseDHCP.Click += new System.EventHandler(this.radioButtonUseDHCP_Click);
            // 
            // fluidLabel4
            // 
            this.fluidLabel4.BackColor = System.Drawing.Color.White;
            this.fluidLabel4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel4.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel4.IsError = false;
            this.fluidLabel4.Location = new System.Drawing.Point(23, 148);
            this.fluidLabel4.Name = "fluidLabel4";
            this.fluidLabel4.Size = new System.Drawing.Size(132, 23);
            this.fluidLabel4.TabIndex = 9;
            this.fluidLabel4.Text = "DNS Address:";
            this.fluidLabel4.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelIPAddress
            // 
            this.labelIPAddress.BackColor = System.Drawing.Color.White;
            this.labelIPAddress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelIPAddress.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelIPAddress.IsError = false;
            this.labelIPAddress.Location = new System.Drawing.Point(97, 91);
            this.labelIPAddress.Name = "labelIPAddress";
            this.labelIPAddress.Size = new System.Drawing.Size(135, 23);
            this.labelIPAddress.TabIndex = 13;
            this.labelIPAddress.Text = "[Undefined]";
            this.labelIPAddress.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelDNSAddress
            // 
            this.labelDNSAddress.BackColor = System.Drawing.Color.White;
            this.labelDNSAddress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelDNSAddress.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelDNSAddress.IsError = false;
            this.labelDNSAddress.Location = new System.Drawing.Point(175, 148);
            this.labelDNSAddress.Name = "labelDNSAddress";
            this.labelDNSAddress.Size = new System.Drawing.Size(285, 23);
            this.labelDNSAddress.TabIndex = 13;
            this.labelDNSAddress.Text = "[Auto]";
            this.labelDNSAddress.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel8
            // 
            this.fluidLabel8.BackColor = System.Drawing.Color.White;
            this.fluidLabel8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel8.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel8.IsError = false;
            this.fluidLabel8.Location = new System.Drawing.Point(335, 91);
            this.fluidLabel8.Name = "fluidLabel8";
            this.fluidLabel8.Size = new System.Drawing.Size(72, 23);
            this.fluidLabel8.TabIndex = 9;
            this.fluidLabel8.Text = "Mask:";
            this.fluidLabel8.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelMask
            // 
            this.labelMask.BackColor = System.Drawing.Color.White;
            this.labelMask.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMask.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMask.IsError = false;
            this.labelMask.Location = new System.Drawing.Point(413, 91);
            this.labelMask.Name = "labelMask";
            this.labelMask.Size = new System.Drawing.Size(123, 23);
            this.labelMask.TabIndex = 13;
            this.labelMask.Text = "[Undefined]";
            this.labelMask.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // editIPButton
            // 
            this.editIPButton.Location = new System.Drawing.Point(238, 80);
            this.editIPButton.Name = "editIPButton";
            this.editIPButton.Size = new System.Drawing.Size(80, 45);
            this.editIPButton.TabIndex = 17;
            this.editIPButton.Text = "edit";
            this.editIPButton.Click += new System.EventHandler(this.editIPButton_Click);
            // 
            // editMaskButton
            // 
            this.editMaskButton.Location = new System.Drawing.Point(542, 80);
            this.editMaskButton.Name = "editMaskButton";
            this.editMaskButton.Size = new System.Drawing.Size(80, 45);
            this.editMaskButton.TabIndex = 17;
            this.editMaskButton.Text = "edit";
            this.editMaskButton.Click += new System.EventHandler(this.editMaskButton_Click);
            // 
            // editDNSButton
            // 
            this.editDNSButton.Location = new System.Drawing.Point(466, 139);
            this.editDNSButton.Name = "editDNSButton";
            this.editDNSButton.Size = new System.Drawing.Size(80, 45);
            this.editDNSButton.TabIndex = 17;
            this.editDNSButton.Text = "edit";
            this.editDNSButton.Click += new System.EventHandler(this.editDNSButton_Click);
            // 
            // editTopazIPButton
            // 
            this.editTopazIPButton.Location = new System.Drawing.Point(466, 255);
            this.editTopazIPButton.Name = "editTopazIPButton";
            this.editTopazIPButton.Size = new System.Drawing.Size(80, 45);
            this.editTopazIPButton.TabIndex = 17;
            this.editTopazIPButton.Text = "edit";
            this.editTopazIPButton.Click += new System.EventHandler(this.editTopazIPButton_Click);
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(23, 205);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(171, 23);
            this.fluidLabel2.TabIndex = 14;
            this.fluidLabel2.Text = "Network Unit Name:";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelNetworkName
            // 
            this.labelNetworkName.BackColor = System.Drawing.Color.White;
            this.labelNetworkName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelNetworkName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelNetworkName.IsError = false;
            this.labelNetworkName.Location = new System.Drawing.Point(197, 205);
            this.labelNetworkName.Name = "labelNetworkName";
            this.labelNetworkName.Size = new System.Drawing.Size(249, 23);
            this.labelNetworkName.TabIndex = 13;
            this.labelNetworkName.Text = "[No name]";
            this.labelNetworkName.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // editNetworkNameButton
            // 
            this.editNetworkNameButton.Location = new System.Drawing.Point(466, 193);
            this.editNetworkNameButton.Name = "editNetworkNameButton";
            this.editNetworkNameButton.Size = new System.Drawing.Size(80, 45);
            this.editNetworkNameButton.TabIndex = 17;
            this.editNetworkNameButton.Text = "edit";
            this.editNetworkNameButton.Click += new System.EventHandler(this.editNetworkNameButton_Click);
            // 
            // tabSelector
            // 
            this.tabSelector.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.tabSelector.Location = new System.Drawing.Point(0, 0);
            this.tabSelector.Name = "tabSelector";
            this.tabSelector.Size = new System.Drawing.Size(640, 70);
            this.tabSelector.TabIndex = 18;
            this.tabSelector.TabShift = 10;
            this.tabSelector.Text = "fluidTabSelector2";
            // 
            // panelNetwork
            // 
            this.panelNetwork.BackColor = System.Drawing.Color.White;
            this.panelNetwork.Controls.Add(this.radioButtonUseStaticIP);
            this.panelNetwork.Controls.Add(this.radioButtonUseDHCP);
            this.panelNetwork.Controls.Add(this.editNetworkNameButton);
            this.panelNetwork.Controls.Add(this.fluidLabel3);
            this.panelNetwork.Controls.Add(this.testTopazButton);
            this.panelNetwork.Controls.Add(this.editTopazIPButton);
            this.panelNetwork.Controls.Add(this.fluidLabel8);
            this.panelNetwork.Controls.Add(this.editDNSButton);
            this.panelNetwork.Controls.Add(this.fluidLabel4);
            this.panelNetwork.Controls.Add(this.editMaskButton);
            this.panelNetwork.Controls.Add(this.fluidLabel5);
            this.panelNetwork.Controls.Add(this.editIPButton);
            this.panelNetwork.Controls.Add(this.fluidLabel2);
            this.panelNetwork.Controls.Add(this.labelTopazIPAddress);
            this.panelNetwork.Controls.Add(this.labelNetworkName);
            this.panelNetwork.Controls.Add(this.labelDNSAddress);
            this.panelNetwork.Controls.Add(this.labelIPAddress);
            this.panelNetwork.Controls.Add(this.labelMask);
            this.panelNetwork.Location = new System.Drawing.Point(0, 70);
            this.panelNetwork.Name = "panelNetwork";
            this.panelNetwork.Size = new System.Drawing.Size(640, 316);
            // 
            // panelServer
            // 
            this.panelServer.BackColor = System.Drawing.Color.White;
            this.panelServer.Controls.Add(this.fluidLabel6);
            this.panelServer.Controls.Add(this.fluidLabel9);
            this.panelServer.Controls.Add(this.fluidLabel12);
            this.panelServer.Controls.Add(this.labelMailServerPassword);
            this.panelServer.Controls.Add(this.fluidLabel13);
            this.panelServer.Controls.Add(this.fluidLabel10);
            this.panelServer.Controls.Add(this.labelMailServerFrom);
            this.panelServer.Controls.Add(this.labelMailServerUsername);
            this.panelServer.Controls.Add(this.fluidLabel7);
            this.panelServer.Controls.Add(this.testMailServerSettings);
            this.panelServer.Controls.Add(this.editMailServerPassword);
            this.panelServer.Controls.Add(this.editMailServerFrom);
            this.panelServer.Controls.Add(this.labelMailServerPort);
            this.panelServer.Controls.Add(this.editMailServerUsername);
            this.panelServer.Controls.Add(this.fluidLabel1);
            this.panelServer.Controls.Add(this.editMailServerPort);
            this.panelServer.Controls.Add(this.labelMailServerAddress);
            this.panelServer.Controls.Add(this.editMailServerAddress);
            this.panelServer.Location = new System.Drawing.Point(640, 70);
            this.panelServer.Name = "panelServer";
            this.panelServer.Size = new System.Drawing.Size(640, 316);
            // 
            // fluidLabel6
            // 
            this.fluidLabel6.BackColor = System.Drawing.Color.White;
            this.fluidLabel6.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel6.IsError = false;
            this.fluidLabel6.Location = new System.Drawing.Point(6, 221);
            this.fluidLabel6.Name = "fluidLabel6";
            this.fluidLabel6.Size = new System.Drawing.Size(631, 40);
            this.fluidLabel6.TabIndex = 9;
            this.fluidLabel6.Text = "Mail server can be used for sending notifications when scripts are completed. Eac" +
                "h user can be configured to receive e-mail or SMS notifications to the phone num" +
                "ber or e-mail of their choice.";
            this.fluidLabel6.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel9
            // 
            this.fluidLabel9.BackColor = System.Drawing.Color.White;
            this.fluidLabel9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.fluidLabel9.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel9.IsError = false;
            this.fluidLabel9.Location = new System.Drawing.Point(38, 279);
            this.fluidLabel9.Name = "fluidLabel9";
            this.fluidLabel9.Size = new System.Drawing.Size(485, 23);
            this.fluidLabel9.TabIndex = 9;
            this.fluidLabel9.Text = "You can quickly test the settings by sending a test e-mail:";
            this.fluidLabel9.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel12
            // 
            this.fluidLabel12.BackColor = System.Drawing.Color.White;
            this.fluidLabel12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel12.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel12.IsError = false;
            this.fluidLabel12.Location = new System.Drawing.Point(8, 122);
            this.fluidLabel12.Name = "fluidLabel12";
            this.fluidLabel12.Size = new System.Drawing.Size(148, 23);
            this.fluidLabel12.TabIndex = 9;
            this.fluidLabel12.Text = "Password:";
            this.fluidLabel12.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelMailServerPassword
            // 
            this.labelMailServerPassword.BackColor = System.Drawing.Color.White;
            this.labelMailServerPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMailServerPassword.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMailServerPassword.IsError = false;
            this.labelMailServerPassword.Location = new System.Drawing.Point(173, 122);
            this.labelMailServerPassword.Name = "labelMailServerPassword";
            this.labelMailServerPassword.Size = new System.Drawing.Size(210, 23);
            this.labelMailServerPassword.TabIndex = 13;
            this.labelMailServerPassword.Text = "[Empty]";
            this.labelMailServerPassword.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel10
            // 
            this.fluidLabel10.BackColor = System.Drawing.Color.White;
            this.fluidLabel10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel10.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel10.IsError = false;
            this.fluidLabel10.Location = new System.Drawing.Point(8, 71);
            this.fluidLabel10.Name = "fluidLabel10";
            this.fluidLabel10.Size = new System.Drawing.Size(148, 23);
            this.fluidLabel10.TabIndex = 9;
            this.fluidLabel10.Text = "Username:";
            this.fluidLabel10.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelMailServerUsername
            // 
            this.labelMailServerUsername.BackColor = System.Drawing.Color.White;
            this.labelMailServerUsername.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMailServerUsername.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMailServerUsername.IsError = false;
            this.labelMailServerUsername.Location = new System.Drawing.Point(173, 71);
            this.labelMailServerUsername.Name = "labelMailServerUsername";
            this.labelMailServerUsername.Size = new System.Drawing.Size(210, 23);
            this.labelMailServerUsername.TabIndex = 13;
            this.labelMailServerUsername.Text = "[Empty]";
            this.labelMailServerUsername.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel7
            // 
            this.fluidLabel7.BackColor = System.Drawing.Color.White;
            this.fluidLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel7.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel7.IsError = false;
            this.fluidLabel7.Location = new System.Drawing.Point(422, 16);
            this.fluidLabel7.Name = "fluidLabel7";
            this.fluidLabel7.Size = new System.Drawing.Size(55, 23);
            this.fluidLabel7.TabIndex = 9;
            this.fluidLabel7.Text = "Port:";
            this.fluidLabel7.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // testMailServerSettings
            // 
            this.testMailServerSettings.Location = new System.Drawing.Point(531, 268);
            this.testMailServerSettings.Name = "testMailServerSettings";
            this.testMailServerSettings.Size = new System.Drawing.Size(80, 45);
            this.testMailServerSettings.TabIndex = 17;
            this.testMailServerSettings.Text = "test";
            this.testMailServerSettings.Click += new System.EventHandler(this.testMailServerSettings_Click);
            // 
            // editMailServerPassword
            // 
            this.editMailServerPassword.Location = new System.Drawing.Point(402, 112);
            this.editMailServerPassword.Name = "editMailServerPassword";
            this.editMailServerPassword.Size = new System.Drawing.Size(80, 45);
            this.editMailServerPassword.TabIndex = 17;
            this.editMailServerPassword.Text = "edit";
            this.editMailServerPassword.Click += new System.EventHandler(this.editMailServerPassword_Click);
            // 
            // labelMailServerPort
            // 
            this.labelMailServerPort.BackColor = System.Drawing.Color.White;
            this.labelMailServerPort.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMailServerPort.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMailServerPort.IsError = false;
            this.labelMailServerPort.Location = new System.Drawing.Point(483, 16);
            this.labelMailServerPort.Name = "labelMailServerPort";
            this.labelMailServerPort.Size = new System.Drawing.Size(70, 23);
            this.labelMailServerPort.TabIndex = 13;
            this.labelMailServerPort.Text = "25";
            this.labelMailServerPort.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // editMailServerUsername
            // 
            this.editMailServerUsername.Location = new System.Drawing.Point(402, 58);
            this.editMailServerUsername.Name = "editMailServerUsername";
            this.editMailServerUsername.Size = new System.Drawing.Size(80, 45);
            this.editMailServerUsername.TabIndex = 17;
            this.editMailServerUsername.Text = "edit";
            this.editMailServerUsername.Click += new System.EventHandler(this.editMailServerUsername_Click);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(3, 16);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(109, 23);
            this.fluidLabel1.TabIndex = 9;
            this.fluidLabel1.Text = "Mail server:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // editMailServerPort
            // 
            this.editMailServerPort.Location = new System.Drawing.Point(557, 3);
            this.editMailServerPort.Name = "editMailServerPort";
            this.editMailServerPort.Size = new System.Drawing.Size(80, 45);
            this.editMailServerPort.TabIndex = 17;
            this.editMailServerPort.Text = "edit";
            this.editMailServerPort.Click += new System.EventHandler(this.editMailServerPort_Click);
            // 
            // labelMailServerAddress
            // 
            this.labelMailServerAddress.BackColor = System.Drawing.Color.White;
            this.labelMailServerAddress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMailServerAddress.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMailServerAddress.IsError = false;
            this.labelMailServerAddress.Location = new System.Drawing.Point(118, 16);
            this.labelMailServerAddress.Name = "labelMailServerAddress";
            this.labelMailServerAddress.Size = new System.Drawing.Size(206, 23);
            this.labelMailServerAddress.TabIndex = 13;
            this.labelMailServerAddress.Text = "[Do not use]";
            this.labelMailServerAddress.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // editMailServerAddress
            // 
            this.editMailServerAddress.Location = new System.Drawing.Point(330, 3);
            this.editMailServerAddress.Name = "editMailServerAddress";
            this.editMailServerAddress.Size = new System.Drawing.Size(80, 45);
            this.editMailServerAddress.TabIndex = 17;
            this.editMailServerAddress.Text = "edit";
            this.editMailServerAddress.Click += new System.EventHandler(this.editMailServerAddress_Click);
            // 
            // testTopazButton
            // 
            this.testTopazButton.Location = new System.Drawing.Point(554, 255);
            this.testTopazButton.Name = "testTopazButton";
            this.testTopazButton.Size = new System.Drawing.Size(80, 45);
            this.testTopazButton.TabIndex = 17;
            this.testTopazButton.Text = "test";
            this.testTopazButton.Click += new System.EventHandler(this.testTopazButton_Click);
            // 
            // editMailServerFrom
            // 
            this.editMailServerFrom.Location = new System.Drawing.Point(402, 166);
            this.editMailServerFrom.Name = "editMailServerFrom";
            this.editMailServerFrom.Size = new System.Drawing.Size(80, 45);
            this.editMailServerFrom.TabIndex = 17;
            this.editMailServerFrom.Text = "edit";
            this.editMailServerFrom.Click += new System.EventHandler(this.editMailServerFrom_Click);
            // 
            // labelMailServerFrom
            // 
            this.labelMailServerFrom.BackColor = System.Drawing.Color.White;
            this.labelMailServerFrom.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelMailServerFrom.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelMailServerFrom.IsError = false;
            this.labelMailServerFrom.Location = new System.Drawing.Point(173, 179);
            this.labelMailServerFrom.Name = "labelMailServerFrom";
            this.labelMailServerFrom.Size = new System.Drawing.Size(210, 23);
            this.labelMailServerFrom.TabIndex = 13;
            this.labelMailServerFrom.Text = "[Empty]";
            this.labelMailServerFrom.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel13
            // 
            this.fluidLabel13.BackColor = System.Drawing.Color.White;
            this.fluidLabel13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel13.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel13.IsError = false;
            this.fluidLabel13.Location = new System.Drawing.Point(8, 179);
            this.fluidLabel13.Name = "fluidLabel13";
            this.fluidLabel13.Size = new System.Drawing.Size(148, 23);
            this.fluidLabel13.TabIndex = 9;
            this.fluidLabel13.Text = "From:";
            this.fluidLabel13.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // NetworkConfigurationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelServer);
            this.Controls.Add(this.panelNetwork);
            this.Controls.Add(this.tabSelector);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.backButton);
            this.Name = "NetworkConfigurationScreen";
            this.Size = new System.Drawing.Size(1280, 480);
            this.panelNetwork.ResumeLayout(false);
            this.panelServer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private MobileUI.FluidButton saveButton;
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidLabel labelTopazIPAddress;
        private MobileUI.FluidLabel fluidLabel5;
        private MobileUI.FluidLabel fluidLabel3;
        private MobileUI.FluidRadioButton radioButtonUseStaticIP;
        private MobileUI.FluidRadioButton radioButtonUseDHCP;
        private MobileUI.FluidLabel fluidLabel4;
        private MobileUI.FluidLabel labelIPAddress;
        private MobileUI.FluidLabel labelDNSAddress;
        private MobileUI.FluidLabel fluidLabel8;
        private MobileUI.FluidLabel labelMask;
        private MobileUI.FluidSingleKey editIPButton;
        private MobileUI.FluidSingleKey editMaskButton;
        private MobileUI.FluidSingleKey editDNSButton;
        private MobileUI.FluidSingleKey editTopazIPButton;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidLabel labelNetworkName;
        private MobileUI.FluidSingleKey editNetworkNameButton;
        private MobileUI.FluidRadioGroup group = new MobileUI.FluidRadioGroup();
        private MobileUI.FluidTabSelector tabSelector;
        private System.Windows.Forms.Panel panelNetwork;
        private System.Windows.Forms.Panel panelServer;
        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidLabel labelMailServerAddress;
        private MobileUI.FluidSingleKey editMailServerAddress;
        private MobileUI.FluidLabel fluidLabel7;
        private MobileUI.FluidLabel labelMailServerPort;
        private MobileUI.FluidSingleKey editMailServerPort;
        private MobileUI.FluidLabel fluidLabel12;
        private MobileUI.FluidLabel labelMailServerPassword;
        private MobileUI.FluidLabel fluidLabel10;
        private MobileUI.FluidLabel labelMailServerUsername;
        private MobileUI.FluidSingleKey editMailServerPassword;
        private MobileUI.FluidSingleKey editMailServerUsername;
        private MobileUI.FluidLabel fluidLabel6;
        private MobileUI.FluidLabel fluidLabel9;
        private MobileUI.FluidSingleKey testMailServerSettings;
        private MobileUI.FluidSingleKey testTopazButton;
        private MobileUI.FluidLabel fluidLabel13;
        private MobileUI.FluidLabel labelMailServerFrom;
        private MobileUI.FluidSingleKey editMailServerFrom;
    }
}
