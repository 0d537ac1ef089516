/*
 * One row of a valve panel: a name label and an ON/OFF radio pair bound to a shared radio group
 * whose values are ValveStates. The State setter pushes the value into the group but does not
 * itself raise StateChanged. A click reads the group's value back into state and raises
 * StateChanged. Setting HasError marks the label and clears the group's selection, while the
 * stored state is kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IFCInterface;

namespace IFCApplication
{
    using MobileUI;


    public class SingleValveControl : System.Windows.Forms.UserControl
    {
        private IFCContext context;
        private System.ComponentModel.IContainer components;
        private MobileUI.FluidLabel labelValveName;
        private MobileUI.FluidRadioButton radioButtonOn;
        private MobileUI.FluidRadioButton radioButtonOff;
        private MobileUI.FluidRadioGroup group;
        private string valveName;
        private IFCObject valve;
        private event EventHandler stateChanged;

        public string ValveName { get { return valveName; } set { valveName = value; labelValveName.Text = value; } }
        public IFCObject Valve { get { return valve; } set { valve = value; } }

        public event EventHandler StateChanged { add { stateChanged += value; } remove { stateChanged -= value; } }

        private ValveStates state;
        public ValveStates State
        {
            get { return state; }
            set { state = value; group.Value = value; }
        }
    
        private bool hasError;
        public bool HasError
        {
            get { return hasError; }
            set
            {
                hasError = value;
                this.labelValveName.IsError = value;
                if (hasError)
                    group.Value = null;
            }
        }
		
        /// <summary>
        /// The group is built after InitializeComponent because the designer leaves both buttons
        /// with no group and a null value. The buttons only share one selection once both point to
        /// this group.
        /// </summary>
        public SingleValveControl(IFCContext context)
        {
            InitializeComponent();
            this.context = context;
            this.group = new FluidRadioGroup();
            this.radioButtonOn.Group = group;
            this.radioButtonOff.Group = group;
            this.radioButtonOff.Value = ValveStates.Off;
            this.radioButtonOn.Value = ValveStates.On;
        }

        /// <summary>
        /// Handles clicks on both buttons. A null group value, such as after HasError cleared it,
        /// means there is no selection, so state is left unchanged and no event fires.
        /// </summary>
        private void radioButtonOn_Click(object sender, System.EventArgs e)
        {
            if (this.group.Value != null)
            {
                state = (ValveStates)this.group.Value;
                if (this.stateChanged != null)
                    this.stateChanged(this, EventArgs.Empty);
            }
        }
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelValveName = new MobileUI.FluidLabel();
            this.radioButtonOff = new MobileUI.FluidRadioButton();
            this.radioButtonOn = new MobileUI.FluidRadioButton();
            this.SuspendLayout();
            // 
            // labelValveName
            // 
            this.labelValveName.BackColor = System.Drawing.Color.White;
            this.labelValveName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.labelValveName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelValveName.IsError = false;
            this.labelValveName.Location = new System.Drawing.Point(3, 0);
            this.labelValveName.Name = "labelValveName";
            this.labelValveName.Size = new System.Drawing.Size(121, 30);
            this.labelValveName.TabIndex = 6;
            this.labelValveName.Text = "Accumulator";
            this.labelValveName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // radioButtonOff
            // 
            this.radioButtonOff.BackColor = System.Drawing.Color.White;
            this.radioButtonOff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonOff.Group = null;
            this.radioButtonOff.IsChecked = false;
            this.radioButtonOff.Location = new System.Drawing.Point(219, 0);
            this.radioButtonOff.Name = "radioButtonOff";
            this.radioButtonOff.Size = new System.Drawing.Size(81, 30);
            this.radioButtonOff.TabIndex = 5;
            this.radioButtonOff.Text = "OFF";
            this.radioButtonOff.Value = null;
            this.radioButtonOff.Click += new System.EventHandler(this.radioButtonOn_Click);
            // 
            // radioButtonOn
            // 
            this.radioButtonOn.BackColor = System.Drawing.Color.White;
            this.radioButtonOn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonOn.Group = null;
            this.radioButtonOn.IsChecked = false;
            this.radioButtonOn.Location = new System.Drawing.Point(142, 0);
            this.radioButtonOn.Name = "radioButtonOn";
            this.radioButtonOn.Size = new System.Drawing.Size(71, 30);
            this.radioButtonOn.TabIndex = 5;
            this.radioButtonOn.Text = "ON";
            this.radioButtonOn.Value = null;
            this.radioButtonOn.Click += new System.EventHandler(this.radioButtonOn_Click);
            // 
            // SingleValveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelValveName);
            this.Controls.Add(this.radioButtonOff);
            this.Controls.Add(this.radioButtonOn);
            this.Name = "SingleValveControl";
            this.Size = new System.Drawing.Size(300, 30);
            this.ResumeLayout(false);
        }
		#endregion
    }
}
