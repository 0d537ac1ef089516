using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IFCApplication
{
    /// <summary>
    /// screen to show that we're shutting down
    /// </summary>
    public class ShutdownScreen : FullScreenControl
    {
        private IContainer components;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Releases the resources used by the ShutdownScreen
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// generated code for component - Do not edit
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(101, 216);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(438, 49);
            this.label1.Text = "IFC Controller is shutting down...";
            // 
            // ShutdownScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Name = "ShutdownScreen";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Creates a new instance of ShutdownScreen
        /// </summary>
        public ShutdownScreen()
        {
            InitializeComponent();
        }        
    }
}
