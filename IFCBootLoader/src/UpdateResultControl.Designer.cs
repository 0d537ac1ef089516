namespace IFCBootLoader {
    partial class UpdateResultControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.resultLabel = new MobileUI.FluidLabel();
            this.nextStepLabel = new MobileUI.FluidLabel();
            this.okButton = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // resultLabel
            // 
            this.resultLabel.BackColor = System.Drawing.Color.White;
            this.resultLabel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.resultLabel.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.resultLabel.IsError = false;
            this.resultLabel.Location = new System.Drawing.Point(52, 29);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(529, 56);
            this.resultLabel.TabIndex = 2;
            this.resultLabel.Text = "Update Completed";
            this.resultLabel.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // nextStepLabel
            // 
            this.nextStepLabel.BackColor = System.Drawing.Color.White;
            this.nextStepLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.nextStepLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.nextStepLabel.IsError = false;
            this.nextStepLabel.Location = new System.Drawing.Point(3, 163);
            this.nextStepLabel.Name = "nextStepLabel";
            this.nextStepLabel.Size = new System.Drawing.Size(634, 199);
            this.nextStepLabel.TabIndex = 2;
            this.nextStepLabel.Text = "Please remove the USB Key and reboot the instrument to complete to update";
            this.nextStepLabel.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.okButton.Location = new System.Drawing.Point(451, 368);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(175, 99);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "BACK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // UpdateResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.nextStepLabel);
            this.Controls.Add(this.resultLabel);
            this.Name = "UpdateResultControl";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

        }

        #endregion

        private MobileUI.FluidLabel resultLabel;
        private MobileUI.FluidLabel nextStepLabel;
        private MobileUI.FluidButton okButton;
    }
}
