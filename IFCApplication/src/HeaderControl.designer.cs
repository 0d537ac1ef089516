namespace IFCApplication
{
    partial class HeaderControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HeaderControl));
                this.pictureBoxMainHeader = new System.Windows.Forms.PictureBox();
                this.panelChipWhiteCover = new System.Windows.Forms.PictureBox();
                this.fluidSquareProgress1 = new MobileUI.FluidSquareProgress();
                this.SuspendLayout();
                // 
                // pictureBoxMainHeader
                // 
                this.pictureBoxMainHeader.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMainHeader.Image")));
                this.pictureBoxMainHeader.Location = new System.Drawing.Point(0, 0);
                this.pictureBoxMainHeader.Name = "pictureBoxMainHeader";
                this.pictureBoxMainHeader.Size = new System.Drawing.Size(640, 75);
                // 
                // panelChipWhiteCover
                // 
                this.panelChipWhiteCover.Image = ((System.Drawing.Image)(resources.GetObject("panelChipWhiteCover.Image")));
                this.panelChipWhiteCover.Location = new System.Drawing.Point(435, 10);
                this.panelChipWhiteCover.Name = "panelChipWhiteCover";
                this.panelChipWhiteCover.Size = new System.Drawing.Size(75, 35);
                this.panelChipWhiteCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
                // 
                // fluidSquareProgress1
                // 
                this.fluidSquareProgress1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(115)))), ((int)(((byte)(156)))), ((int)(((byte)(214)))));
                this.fluidSquareProgress1.BackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("fluidSquareProgress1.BackgroundBitmap")));
                this.fluidSquareProgress1.Dimensions = new System.Drawing.Size(5, 3);
                this.fluidSquareProgress1.Location = new System.Drawing.Point(550, 15);
                this.fluidSquareProgress1.Name = "fluidSquareProgress1";
                this.fluidSquareProgress1.Size = new System.Drawing.Size(75, 40);
                this.fluidSquareProgress1.Spacer = 3;
                this.fluidSquareProgress1.TabIndex = 0;
                // 
                // HeaderControl
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.BackColor = System.Drawing.Color.White;
                this.Controls.Add(this.fluidSquareProgress1);
                this.Controls.Add(this.panelChipWhiteCover);
                this.Controls.Add(this.pictureBoxMainHeader);
                this.Name = "HeaderControl";
                this.Size = new System.Drawing.Size(640, 75);
                this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxMainHeader;
        private System.Windows.Forms.PictureBox panelChipWhiteCover;
        private MobileUI.FluidSquareProgress fluidSquareProgress1;
    }
}
