/*
 * Half-screen prompt that explains what must be fixed before self-test, based on the context's
 * plate and interface-plate flags, and lets the user eject the tray. Showing the screen re-enables
 * the button. Pressing it appends an Eject event to the IFC and disables it, so each showing of
 * the screen sends at most one Eject.
 */
using System;

namespace IFCApplication
{
	using System.Drawing;
	using IFCInterface;
	using MobileUI;
	using System.Windows.Forms;

	public class NeedBootEjectScreen : HalfScreenControl
	{
		private System.ComponentModel.IContainer components;
		private FluidLabel labelInfo;
		private FluidButton firstButton;

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.labelInfo = new MobileUI.FluidLabel();
            this.firstButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = System.Drawing.Color.White;
            this.labelInfo.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelInfo.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelInfo.IsError = false;
            this.labelInfo.Location = new System.Drawing.Point(83, 24);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(475, 218);
            this.labelInfo.TabIndex = 4;
            this.labelInfo.Text = "The interface plate should be inserted and the plate removed before self-test";
            this.labelInfo.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // firstButton
            // 
            this.firstButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.firstButton.Location = new System.Drawing.Point(165, 271);
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new System.Drawing.Size(350, 110);
            this.firstButton.TabIndex = 3;
            this.firstButton.Text = "EJECT TRAY";
            this.firstButton.Click += new System.EventHandler(this.firstButton_Click);
            // 
            // NeedBootEjectScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.firstButton);
            this.Name = "NeedBootEjectScreen";
            this.ResumeLayout(false);
        }

		public NeedBootEjectScreen()
		{
			InitializeComponent();
		}

		public override void ShowScreen()
		{
			base.ShowScreen();
			this.firstButton.Enabled = true;
		}

		public override void UpdateScreen()
		{
			base.UpdateScreen();
			// Only three flag combinations change the text. With the interface plate in and no
			// chip, the label keeps whatever it last showed.
			if (context.IsPlateIn && context.IsInterfacePlateIn)
				labelInfo.Text = "There is a chip inside that should be removed before running self-check. Press 'Eject Tray' to eject and remove the chip";
			else if(!context.IsPlateIn && !context.IsInterfacePlateIn)
				labelInfo.Text = "The interface plate is missing or not fully inserted. Press 'Eject Tray' to eject and fully insert the interface plate";
			else if (context.IsPlateIn && !context.IsInterfacePlateIn)
				labelInfo.Text = "There is a chip inside and the interface plate is missing or not fully inserted. Press 'Eject Tray' to eject, remove the chip and fully insert the interface plate";
		}

		private void firstButton_Click(object sender, System.EventArgs e)
		{
			context.IFC.AppendEvent(IFCEvents.Eject);
			this.firstButton.Enabled = false;
		}
	}
}
