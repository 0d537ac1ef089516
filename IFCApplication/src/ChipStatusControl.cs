/*
 * A one-row status display: a bold name label on the left and a status label on the right, whose
 * text and error flag the constructor sets from its arguments.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MobileUI;
using StateMachine;

namespace IFCApplication
{
    public class ChipStatusControl : UserControl
    {
        private IContainer components;

        private FluidLabel fluidLabelName;
        private FluidLabel fluidLabelSts;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.fluidLabelName = new FluidLabel();
            this.fluidLabelSts = new FluidLabel();
            this.SuspendLayout();
            // 
            // fluidLabelName
            // 
            this.fluidLabelName.BackColor = Color.White;
            this.fluidLabelName.Font = new Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.fluidLabelName.HorizontalAlignment = StringAlignment.Near;
            this.fluidLabelName.IsError = false;
            this.fluidLabelName.Location = new Point(3, 3);
            this.fluidLabelName.Name = "fluidLabelName";
            this.fluidLabelName.Size = new Size(217, 27);
            this.fluidLabelName.TabIndex = 0;
            this.fluidLabelName.Text = "fluidLabel1";
            this.fluidLabelName.VerticalAlignment = StringAlignment.Center;
            // 
            // fluidLabelSts
            // 
            this.fluidLabelSts.BackColor = Color.White;
            this.fluidLabelSts.Font = new Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.fluidLabelSts.HorizontalAlignment = StringAlignment.Near;
            this.fluidLabelSts.IsError = false;
            this.fluidLabelSts.Location = new Point(266, 3);
            this.fluidLabelSts.Name = "fluidLabelSts";
            this.fluidLabelSts.Size = new Size(195, 27);
            this.fluidLabelSts.TabIndex = 1;
            this.fluidLabelSts.Text = "fluidLabel1";
            this.fluidLabelSts.VerticalAlignment = StringAlignment.Center;
            // 
            // ChipStatusControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidLabelSts);
            this.Controls.Add(this.fluidLabelName);
            this.Name = "ChipStatusControl";
            this.Size = new System.Drawing.Size(461, 30);
            this.ResumeLayout(false);

        }
        #endregion
        
        public ChipStatusControl(string name, string status, bool isError)
            : base()
        {
            InitializeComponent();

            fluidLabelName.Text = name;
            fluidLabelSts.Text = status;
            // Only the status label gets the error flag; the name label keeps IsError false as
            // InitializeComponent set it.
            fluidLabelSts.IsError = isError;
        }
    }
}
