namespace IFCApplication
{
    partial class UsersScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;


        private MobileUI.FluidPagedList userList;
        private MobileUI.FluidButton fluidButtonBack;
        private MobileUI.FluidButton fluidButtonAddUser;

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
            this.userList = new MobileUI.FluidPagedList();
            this.fluidButtonBack = new MobileUI.FluidButton();
            this.fluidButtonAddUser = new MobileUI.FluidButton();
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
            this.userList.Size = new System.Drawing.Size(640, 256);
            this.userList.Spacer = 4;
            this.userList.TabIndex = 5;
            // 
            // fluidButtonBack
            // 
            this.fluidButtonBack.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonBack.Location = new System.Drawing.Point(3, 302);
            this.fluidButtonBack.Name = "fluidButtonBack";
            this.fluidButtonBack.Size = new System.Drawing.Size(200, 100);
            this.fluidButtonBack.TabIndex = 4;
            this.fluidButtonBack.Text = "BACK";
            this.fluidButtonBack.Click += new System.EventHandler(this.fluidButtonBack_Click);
            // 
            // fluidButtonAddUser
            // 
            this.fluidButtonAddUser.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonAddUser.Location = new System.Drawing.Point(337, 302);
            this.fluidButtonAddUser.Name = "fluidButtonAddUser";
            this.fluidButtonAddUser.Size = new System.Drawing.Size(300, 100);
            this.fluidButtonAddUser.TabIndex = 4;
            this.fluidButtonAddUser.Text = "ADD NEW USER";
            this.fluidButtonAddUser.Click += new System.EventHandler(this.fluidButtonAddUser_Click);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.Location = new System.Drawing.Point(4, 4);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(633, 30);
            this.fluidLabel1.TabIndex = 6;
            this.fluidLabel1.Text = "Select a user to edit or delete it, or add a new user";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // UsersScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.userList);
            this.Controls.Add(this.fluidButtonAddUser);
            this.Controls.Add(this.fluidButtonBack);
            this.Name = "UsersScreen";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);

        }

        #endregion

        private MobileUI.FluidLabel fluidLabel1;
    }
}
