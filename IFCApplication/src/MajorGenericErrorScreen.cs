/*
 * Shows the last error's title and text from the context whenever the screen appears; with no
 * buttons, nothing here queues an event.
 */
using System.CodeDom;
using System.Windows.Forms;
using ScriptEngine;
using MobileUI;
namespace IFCApplication
{
	/// <summary>
	/// Shows the context's last error as GenericErrorScreen does, without any button: the major
	/// error state has no way out.
	/// </summary>
	public class MajorGenericErrorScreen: HalfScreenControl
	{
		private FluidLabel labelErrorTitle;
		private FluidLabel labelErrorDescription;
		private FluidLabel labelRestart;
		private PictureBox pictureBox1;
		public MajorGenericErrorScreen()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			// The error icon is GenericErrorScreen's.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericErrorScreen));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.labelErrorTitle = new MobileUI.FluidLabel();
			this.labelErrorDescription = new MobileUI.FluidLabel();
			this.labelRestart = new MobileUI.FluidLabel();
			this.SuspendLayout();
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(4, 4);
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.labelErrorTitle.BackColor = System.Drawing.Color.White;
			this.labelErrorTitle.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.labelErrorTitle.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelErrorTitle.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelErrorTitle.IsError = true;
			this.labelErrorTitle.Location = new System.Drawing.Point(58, 4);
			this.labelErrorTitle.Size = new System.Drawing.Size(579, 48);
			this.labelErrorTitle.Text = "Error";
			this.labelErrorDescription.BackColor = System.Drawing.Color.White;
			this.labelErrorDescription.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
			this.labelErrorDescription.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelErrorDescription.VerticalAlignment = System.Drawing.StringAlignment.Near;
			this.labelErrorDescription.Location = new System.Drawing.Point(3, 58);
			this.labelErrorDescription.Size = new System.Drawing.Size(634, 280);
			this.labelErrorDescription.Text = "No description provided";
			this.labelRestart.BackColor = System.Drawing.Color.White;
			this.labelRestart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labelRestart.HorizontalAlignment = System.Drawing.StringAlignment.Center;
			this.labelRestart.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelRestart.IsError = true;
			this.labelRestart.Location = new System.Drawing.Point(3, 344);
			this.labelRestart.Size = new System.Drawing.Size(634, 56);
			this.labelRestart.Text = "Restart the instrument. If the error remains, contact technical support.";
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelRestart);
			this.Controls.Add(this.labelErrorDescription);
			this.Controls.Add(this.labelErrorTitle);
			this.Controls.Add(this.pictureBox1);
			this.Name = "MajorGenericErrorScreen";
			this.ResumeLayout(false);
		}
		
		public override void  ShowScreen()
		{
			base.ShowScreen();
			if (!string.IsNullOrEmpty(context.LastErrorTitle))
				labelErrorTitle.Text = context.LastErrorTitle;
			else
				labelErrorTitle.Text = "An error occured";
			// Set unconditionally, so an empty LastError blanks the label instead of keeping "No
			// description provided".
			labelErrorDescription.Text = context.LastError;
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
