namespace IFCApplication
{
    partial class EditUserScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidButton saveButton;
        private MobileUI.FluidRadioButton normalRadioButton;
        private MobileUI.FluidRadioButton adminRadioButton;
        private MobileUI.FluidRadioButton techRadioButton;
        private MobileUI.FluidButton deleteUserButton;
        private MobileUI.FluidLabel fluidLabelAccessLevel;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidLabel fluidLabel3;
        private MobileUI.FluidLabel labelName;
        private MobileUI.FluidLabel labelPassword;
        private MobileUI.FluidSingleKey nameButton;
        private MobileUI.FluidSingleKey passwordButton;
        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidSingleKey emailNotificationButton;
        private MobileUI.FluidLabel labelEmailNotification;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.backButton = new MobileUI.FluidButton();
            this.saveButton = new MobileUI.FluidButton();
            this.normalRadioButton = new MobileUI.FluidRadioButton();
            this.adminRadioButton = new MobileUI.FluidRadioButton();
            this.techRadioButton = new MobileUI.FluidRadioButton();
            this.deleteUserButton = new MobileUI.FluidButton();
            this.fluidLabelAccessLevel = new MobileUI.FluidLabel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.labelName = new MobileUI.FluidLabel();
            this.labelPassword = new MobileUI.FluidLabel();
            this.nameButton = new MobileUI.FluidSingleKey();
            this.passwordButton = new MobileUI.FluidSingleKey();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.emailNotificationButton = new MobileUI.FluidSingleKey();
            this.labelEmailNotification = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(4, 302);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 2;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(466, 302);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(170, 100);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "SAVE";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // normalRadioButton
            // 
            this.normalRadioButton.BackColor = System.Drawing.Color.White;
            this.normalRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.normalRadioButton.Group = null;
            this.normalRadioButton.IsChecked = false;
            this.normalRadioButton.Location = new System.Drawing.Point(40, 255);
            this.normalRadioButton.Name = "normalRadioButton";
            this.normalRadioButton.Size = new System.Drawing.Size(143, 34);
            this.normalRadioButton.TabIndex = 5;
            this.normalRadioButton.Text = "Normal";
            this.normalRadioButton.Value = null;
            // 
            // adminRadioButton
            // 
            this.adminRadioButton.BackColor = System.Drawing.Color.White;
            this.adminRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.adminRadioButton.Group = null;
            this.adminRadioButton.IsChecked = false;
            this.adminRadioButton.Location = new System.Drawing.Point(429, 255);
            this.adminRadioButton.Name = "adminRadioButton";
            this.adminRadioButton.Size = new System.Drawing.Size(191, 34);
            this.adminRadioButton.TabIndex = 5;
            this.adminRadioButton.Text = "Administrator";
            this.adminRadioButton.Value = null;
            // 
            // techRadioButton
            // 
            this.techRadioButton.BackColor = System.Drawing.Color.White;
            this.techRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.techRadioButton.Group = null;
            this.techRadioButton.IsChecked = false;
            this.techRadioButton.Location = new System.Drawing.Point(200, 255);
            this.techRadioButton.Name = "techRadioButton";
            this.techRadioButton.Size = new System.Drawing.Size(191, 34);
            this.techRadioButton.TabIndex = 5;
            this.techRadioButton.Text = "Technical Support";
            this.techRadioButton.Value = null;
            // 
            // deleteUserButton
            // 
            this.deleteUserButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.deleteUserButton.Location = new System.Drawing.Point(210, 302);
            this.deleteUserButton.Name = "deleteUserButton";
            this.deleteUserButton.Size = new System.Drawing.Size(250, 100);
            this.deleteUserButton.TabIndex = 2;
            this.deleteUserButton.Text = "DELETE USER";
            this.deleteUserButton.Click += new System.EventHandler(this.deleteUserButton_Click);
            // 
            // fluidLabelAccessLevel
            // 
            this.fluidLabelAccessLevel.BackColor = System.Drawing.Color.White;
            this.fluidLabelAccessLevel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabelAccessLevel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabelAccessLevel.IsError = false;
            this.fluidLabelAccessLevel.Location = new System.Drawing.Point(15, 215);
            this.fluidLabelAccessLevel.Name = "fluidLabelAccessLevel";
            this.fluidLabelAccessLevel.Size = new System.Drawing.Size(343, 34);
            this.fluidLabelAccessLevel.TabIndex = 11;
            this.fluidLabelAccessLevel.Text = "Access Level:";
            this.fluidLabelAccessLevel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(15, 54);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(126, 45);
            this.fluidLabel2.TabIndex = 12;
            this.fluidLabel2.Text = "Password:";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel3
            // 
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.IsError = false;
            this.fluidLabel3.Location = new System.Drawing.Point(15, 3);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(126, 45);
            this.fluidLabel3.TabIndex = 13;
            this.fluidLabel3.Text = "User Name:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.White;
            this.labelName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelName.IsError = false;
            this.labelName.Location = new System.Drawing.Point(147, 11);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(364, 32);
            this.labelName.TabIndex = 14;
            this.labelName.Text = "Name";
            this.labelName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelPassword
            // 
            this.labelPassword.BackColor = System.Drawing.Color.White;
            this.labelPassword.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelPassword.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelPassword.IsError = false;
            this.labelPassword.Location = new System.Drawing.Point(147, 62);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(364, 32);
            this.labelPassword.TabIndex = 15;
            this.labelPassword.Text = "Name";
            this.labelPassword.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // nameButton
            // 
            this.nameButton.Location = new System.Drawing.Point(520, 3);
            this.nameButton.Name = "nameButton";
            this.nameButton.Size = new System.Drawing.Size(80, 45);
            this.nameButton.TabIndex = 18;
            this.nameButton.Text = "edit";
            this.nameButton.Click += new System.EventHandler(this.nameButton_Click);
            // 
            // passwordButton
            // 
            this.passwordButton.Location = new System.Drawing.Point(520, 54);
            this.passwordButton.Name = "passwordButton";
            this.passwordButton.Size = new System.Drawing.Size(80, 45);
            this.passwordButton.TabIndex = 18;
            this.passwordButton.Text = "edit";
            this.passwordButton.Click += new System.EventHandler(this.passwordButton_Click_1);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(15, 118);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(189, 36);
            this.fluidLabel1.TabIndex = 12;
            this.fluidLabel1.Text = "Email notification:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // emailNotificationButton
            // 
            this.emailNotificationButton.Location = new System.Drawing.Point(520, 163);
            this.emailNotificationButton.Name = "emailNotificationButton";
            this.emailNotificationButton.Size = new System.Drawing.Size(80, 45);
            this.emailNotificationButton.TabIndex = 18;
            this.emailNotificationButton.Text = "edit";
            this.emailNotificationButton.Click += new System.EventHandler(this.emailNotificationButton_Click);
            // 
            // labelEmailNotification
            // 
            this.labelEmailNotification.BackColor = System.Drawing.Color.White;
            this.labelEmailNotification.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelEmailNotification.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelEmailNotification.IsError = false;
            this.labelEmailNotification.Location = new System.Drawing.Point(15, 169);
            this.labelEmailNotification.Name = "labelEmailNotification";
            this.labelEmailNotification.Size = new System.Drawing.Size(496, 32);
            this.labelEmailNotification.TabIndex = 15;
            this.labelEmailNotification.Text = "[No notifications]";
            this.labelEmailNotification.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // EditUserScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.emailNotificationButton);
            this.Controls.Add(this.passwordButton);
            this.Controls.Add(this.nameButton);
            this.Controls.Add(this.labelEmailNotification);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.fluidLabel3);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.fluidLabel2);
            this.Controls.Add(this.fluidLabelAccessLevel);
            this.Controls.Add(this.techRadioButton);
            this.Controls.Add(this.adminRadioButton);
            this.Controls.Add(this.normalRadioButton);
            this.Controls.Add(this.deleteUserButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.backButton);
            this.Name = "EditUserScreen";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
