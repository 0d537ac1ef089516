using System;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;
using StateMachine;

namespace IFCApplication
{
    partial class UserSourceSelectionScreen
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
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.fluidButtonLocal = new MobileUI.FluidButton();
            this.fluidButtonTopaz = new MobileUI.FluidButton();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidButtonCancel = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(3, 3);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(634, 40);
            this.fluidLabel1.TabIndex = 8;
            this.fluidLabel1.Text = "Choose Users Type";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidButtonLocal
            // 
            this.fluidButtonLocal.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonLocal.Location = new System.Drawing.Point(141, 206);
            this.fluidButtonLocal.Name = "fluidButtonLocal";
            this.fluidButtonLocal.Size = new System.Drawing.Size(350, 100);
            this.fluidButtonLocal.TabIndex = 7;
            this.fluidButtonLocal.Text = "Local Users";
            this.fluidButtonLocal.Click += new System.EventHandler(this.fluidButtonLocal_Click);
            // 
            // fluidButtonTopaz
            // 
            this.fluidButtonTopaz.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonTopaz.Location = new System.Drawing.Point(141, 100);
            this.fluidButtonTopaz.Name = "fluidButtonTopaz";
            this.fluidButtonTopaz.Size = new System.Drawing.Size(350, 100);
            this.fluidButtonTopaz.TabIndex = 6;
            this.fluidButtonTopaz.Text = "Topaz Users";
            this.fluidButtonTopaz.Click += new System.EventHandler(this.fluidButtonTopaz_Click);
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(3, 49);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(634, 45);
            this.fluidLabel2.TabIndex = 8;
            this.fluidLabel2.Text = "Select Topaz Users to connect to the Topaz database or select Local Users to use " +
                "the instrument disconnected from the Topaz database ";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidButtonCancel
            // 
            this.fluidButtonCancel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.fluidButtonCancel.Location = new System.Drawing.Point(3, 312);
            this.fluidButtonCancel.Name = "fluidButtonCancel";
            this.fluidButtonCancel.Size = new System.Drawing.Size(200, 93);
            this.fluidButtonCancel.TabIndex = 7;
            this.fluidButtonCancel.Text = "CANCEL";
            this.fluidButtonCancel.Click += new System.EventHandler(this.fluidButtonCancel_Click);
            // 
            // UserSourceSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.fluidLabel2);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.fluidButtonCancel);
            this.Controls.Add(this.fluidButtonLocal);
            this.Controls.Add(this.fluidButtonTopaz);
            this.Name = "UserSourceSelectionScreen";
            this.ResumeLayout(false);

        }
        #endregion

        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidButton fluidButtonLocal;
        private MobileUI.FluidButton fluidButtonTopaz;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidButton fluidButtonCancel;
    }
}
