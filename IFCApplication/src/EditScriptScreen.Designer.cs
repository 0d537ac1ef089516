using System;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;
using StateMachine;


namespace IFCApplication
{
    partial class EditScriptScreen
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.deleteScriptButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.nameButton = new MobileUI.FluidButton();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.labelDescription = new MobileUI.FluidLabel();
            this.labelName = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // deleteScriptButton
            // 
            this.deleteScriptButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.deleteScriptButton.Location = new System.Drawing.Point(312, 303);
            this.deleteScriptButton.Name = "deleteScriptButton";
            this.deleteScriptButton.Size = new System.Drawing.Size(316, 99);
            this.deleteScriptButton.TabIndex = 6;
            this.deleteScriptButton.Text = "DELETE SCRIPT";
            this.deleteScriptButton.Click += new System.EventHandler(this.deleteScriptButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(4, 303);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 7;
            this.backButton.Text = "BACK";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // nameButton
            // 
            this.nameButton.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.nameButton.Location = new System.Drawing.Point(452, 3);
            this.nameButton.Name = "nameButton";
            this.nameButton.Size = new System.Drawing.Size(185, 93);
            this.nameButton.TabIndex = 4;
            this.nameButton.Text = "Change";
            this.nameButton.Click += new System.EventHandler(this.nameButton_Click);
            // 
            // fluidLabel3
            // 
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.IsError = false;
            this.fluidLabel3.Location = new System.Drawing.Point(3, 3);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(343, 45);
            this.fluidLabel3.TabIndex = 14;
            this.fluidLabel3.Text = "Script Name:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(4, 98);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(343, 32);
            this.fluidLabel1.TabIndex = 14;
            this.fluidLabel1.Text = "Description:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelDescription
            // 
            this.labelDescription.BackColor = System.Drawing.Color.White;
            this.labelDescription.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.labelDescription.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelDescription.IsError = false;
            this.labelDescription.Location = new System.Drawing.Point(15, 136);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(613, 161);
            this.labelDescription.TabIndex = 14;
            this.labelDescription.Text = "[none]";
            this.labelDescription.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.White;
            this.labelName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular);
            this.labelName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelName.IsError = false;
            this.labelName.Location = new System.Drawing.Point(15, 51);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(431, 41);
            this.labelName.TabIndex = 14;
            this.labelName.Text = "[none]";
            this.labelName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // EditScriptScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.fluidLabel3);
            this.Controls.Add(this.deleteScriptButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.nameButton);

            this.Name = "EditScriptScreen";

            this.ResumeLayout(false);

        }
        #endregion

        private MobileUI.FluidButton deleteScriptButton;
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidButton nameButton;
        private MobileUI.FluidLabel fluidLabel3;
        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidLabel labelDescription;
        private MobileUI.FluidLabel labelName;
    }
}
