/*
 * Shows worker-mode status in a half-screen overlay: the network name, who holds the control lock,
 * and the running script's name and progress. All values are read from the base class's context.
 * ShowScreen and UpdateScreen each call their base version before writing to the labels. The exit
 * button does not leave the mode itself but queues an event for the GUI to handle.
 */
namespace IFCApplication
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using StateMachine;
    using MobileUI;
    /// <summary>
    /// Half-screen overlay for worker mode. ShowScreen fills the network name once, and
    /// UpdateScreen refreshes lock holder and script progress on each call.
    /// </summary>
    public class SlaveModeScreen : OverlayHalfScreenControl
    {
        private System.ComponentModel.IContainer components;
        private FluidLabel labelUserName;
        private FluidIconButton exitModeButton;
        private System.Windows.Forms.PictureBox footer;
        private FluidLabel fluidLabel1;
        private FluidLabel nameLabel;
        private FluidLabel labelCurrentLock;
        private FluidProgressBar progressBar;
        private FluidLabel labelRunningScript;


        /// <summary>
        /// InitializeComponent must run here, before ShowScreen or UpdateScreen, because both write
        /// to the controls it creates.
        /// </summary>
        public SlaveModeScreen()
        {
            this.InitializeComponent();
        }

        public override void ShowScreen()
        {
            base.ShowScreen();
            // This replaces the designer placeholder "1". Only ShowScreen sets it, so a changed
            // network name appears on the next show.
            nameLabel.Text = context.NetworkConfiguration.NetworkName;
        }

        public override void UpdateScreen()
        {
            base.UpdateScreen();
            string currentHost = context.CurrentLockRequesterAddress;
            string currentHostName = context.CurrentLockRequesterName;
            // The lock holder address alone decides the mode; a null address reads "standalone",
            // while a held lock with a null or empty name shows "[No name]".
            labelCurrentLock.Text = currentHost != null ? "controlled by " + (string.IsNullOrEmpty(currentHostName) ? "[No name]" : currentHostName) : "standalone";
            if (context.Executor.CurrentSlaveStatus == SlaveStatus.RunningScript)
            {
                // Visibility is set only when it differs, so repeated updates don't reassign it
                // needlessly.
                if (!progressBar.Visible)
                    progressBar.Visible = true;
                if (!labelRunningScript.Visible)
                    labelRunningScript.Visible = true;
                // Progress is written on every update while a script runs. The designer starts it
                // at 0.
                progressBar.Progress = context.ScriptProgress;
                // A running status can come with no current script; the label is then cleared
                // rather than left showing the previous name.
                if (context.CurrentScript != null)
                    labelRunningScript.Text = string.Format("Running '{0}'...", (object)context.CurrentScript.Name);
                else
                    labelRunningScript.Text = "";
            }
            else
            {
                // Any status other than RunningScript hides both controls, so the last script name
                // stays hidden rather than stale.
                if (progressBar.Visible)
                    progressBar.Visible = false;
                if (labelRunningScript.Visible)
                    labelRunningScript.Visible = false;
            }
        }

        /// <summary>
        /// Exiting is queued as an event on the state machine rather than done here.
        /// </summary>
        private void exitModeButton_Click(object sender, EventArgs e)
        {
            context.GUI.AppendEvent(GUIEvents.ExitSlaveMode);
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call (disposing true). The base
            // class then disposes the rest.
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer-built layout is 640x405. labelCurrentLock starts as "Standalone" until the
        /// first UpdateScreen rewrites it in lowercase.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SlaveModeScreen));
            this.labelUserName = new MobileUI.FluidLabel();
            this.exitModeButton = new MobileUI.FluidIconButton();
            this.footer = new System.Windows.Forms.PictureBox();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.nameLabel = new MobileUI.FluidLabel();
            this.labelCurrentLock = new MobileUI.FluidLabel();
            this.progressBar = new MobileUI.FluidProgressBar();
            this.labelRunningScript = new MobileUI.FluidLabel();
            this.SuspendLayout();
            this.labelUserName.BackColor = System.Drawing.Color.White;
            this.labelUserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.labelUserName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelUserName.IsError = false;
            this.labelUserName.Location = new System.Drawing.Point(75, 363);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(197, 23);
            this.labelUserName.TabIndex = 19;
            this.labelUserName.Text = "Worker mode user";
            this.labelUserName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.exitModeButton.Location = new System.Drawing.Point(549, 329);
            this.exitModeButton.Name = "exitModeButton";
            this.exitModeButton.Size = new System.Drawing.Size(88, 76);
            this.exitModeButton.TabIndex = 18;
            this.exitModeButton.Text = "EXIT";
            this.exitModeButton.Click += new System.EventHandler(this.exitModeButton_Click);
            this.footer.Image = ((System.Drawing.Image)(resources.GetObject("footer.Image")));
            this.footer.Location = new System.Drawing.Point(0, 345);
            this.footer.Name = "footer";
            this.footer.Size = new System.Drawing.Size(640, 60);
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(3, 3);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(187, 43);
            this.fluidLabel1.TabIndex = 24;
            this.fluidLabel1.Text = "Worker Mode";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            this.nameLabel.BackColor = System.Drawing.Color.White;
            this.nameLabel.Font = new System.Drawing.Font("Arial", 48F, System.Drawing.FontStyle.Bold);
            this.nameLabel.HorizontalAlignment = System.Drawing.StringAlignment.Far;
            this.nameLabel.IsError = false;
            this.nameLabel.Location = new System.Drawing.Point(404, 3);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(221, 116);
            this.nameLabel.TabIndex = 24;
            this.nameLabel.Text = "1";
            this.nameLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.labelCurrentLock.BackColor = System.Drawing.Color.White;
            this.labelCurrentLock.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelCurrentLock.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelCurrentLock.IsError = false;
            this.labelCurrentLock.Location = new System.Drawing.Point(3, 52);
            this.labelCurrentLock.Name = "labelCurrentLock";
            this.labelCurrentLock.Size = new System.Drawing.Size(423, 29);
            this.labelCurrentLock.TabIndex = 24;
            this.labelCurrentLock.Text = "Standalone";
            this.labelCurrentLock.VerticalAlignment = System.Drawing.StringAlignment.Near;
            this.progressBar.Location = new System.Drawing.Point(123, 266);
            this.progressBar.Name = "progressBar";
            this.progressBar.Progress = 0F;
            this.progressBar.Size = new System.Drawing.Size(395, 11);
            this.progressBar.TabIndex = 26;
            this.progressBar.Text = "fluidProgressBar1";
            this.progressBar.Visible = false;
            this.labelRunningScript.BackColor = System.Drawing.Color.White;
            this.labelRunningScript.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelRunningScript.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelRunningScript.IsError = false;
            this.labelRunningScript.Location = new System.Drawing.Point(123, 174);
            this.labelRunningScript.Name = "labelRunningScript";
            this.labelRunningScript.Size = new System.Drawing.Size(395, 74);
            this.labelRunningScript.TabIndex = 24;
            this.labelRunningScript.VerticalAlignment = System.Drawing.StringAlignment.Near;
            this.labelRunningScript.Visible = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.labelRunningScript);
            this.Controls.Add(this.labelCurrentLock);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.exitModeButton);
            this.Controls.Add(this.footer);
            this.Name = "SlaveModeScreen";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);

        }
    }
}
