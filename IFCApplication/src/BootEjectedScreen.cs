/*
 * Shows a screen that guides the user until the tray is empty and the interface plate is fully in,
 * and then lets them close the tray. UpdateScreen picks one of four messages from the two plate
 * flags in the shared context and enables the button only in the ready case. The click handler
 * checks the flags again and either appends Close to the IFC machine or marks the label as an
 * error.
 */
using System;
using System.Drawing;
using MobileUI;
using StateMachine;

namespace IFCApplication
{
    public class BootEjectedScreen :  HalfScreenControl     
    {
        private System.ComponentModel.IContainer components;
        private MobileUI.FluidButton firstButton;
        private MobileUI.FluidLabel labelInfo;


        public BootEjectedScreen()
        {
            InitializeComponent();
        }

        public override void ShowScreen()
        {
            base.ShowScreen();
        }

        public override void UpdateScreen()
        {
            base.UpdateScreen();

            // The four branches cover every combination of the two flags, so exactly one message
            // is always shown.
            if (context.IsPlateIn && context.IsInterfacePlateIn)
            {
                labelInfo.Text = "Please remove the plate from the tray";
            }
            else if (!context.IsPlateIn && !context.IsInterfacePlateIn)
            {
                labelInfo.Text = "Please fully insert the interface plate";
            }
            else if (context.IsPlateIn && !context.IsInterfacePlateIn)
            {
                labelInfo.Text = "Please remove the plate from the tray and fully insert the interface plate";
            }
            else
            {
                labelInfo.Text = "You can now press the 'Done' button";
            }

            // True only in the case that reaches the final else branch, so the enabled button
            // always matches "You can now press".
            firstButton.Enabled = (!context.IsPlateIn && context.IsInterfacePlateIn);
        }

        private void firstButton_Click(object sender, EventArgs e)
        {

            // The button's state comes from the last UpdateScreen call, so the click reads the
            // live flags again before closing.
            if (!context.IsPlateIn && context.IsInterfacePlateIn)
            {
                this.context.IFC.AppendEvent(IFCEvents.Close);
            }
            else
            {
                // The text stays the same; only the error flag on the label changes, so the
                // current instruction is highlighted.
                this.labelInfo.IsError = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.firstButton = new MobileUI.FluidButton();
            this.labelInfo = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // firstButton
            // 
            this.firstButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.firstButton.Location = new System.Drawing.Point(157, 292);
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new System.Drawing.Size(350, 110);
            this.firstButton.TabIndex = 1;
            this.firstButton.Text = "DONE - CLOSE TRAY";
            this.firstButton.Click += new System.EventHandler(this.firstButton_Click);
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.Color.White;
            this.labelInfo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelInfo.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelInfo.IsError = false;
            this.labelInfo.Location = new System.Drawing.Point(75, 45);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(475, 211);
            this.labelInfo.TabIndex = 2;
            this.labelInfo.Text = "Please Insert the Interface Plate and Remove any Chip from the Tray";
            this.labelInfo.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // BootEjectedScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.firstButton);
            this.Name = "BootEjectedScreen";
            this.ResumeLayout(false);
        }
    }

}
