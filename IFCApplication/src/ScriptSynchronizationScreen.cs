/*
 * Lets the user pick a synchronization direction and whether to skip per-script confirmation, then
 * compares local scripts with those on the thumbdrive. Scripts are paired by trimmed name, and the
 * one with the later modified time wins. Each needed copy becomes a ScriptSyncStep. The direction,
 * the skip flag and the step list are placed in the context for the executor, and then either
 * AllScriptSynchronized or Acknowledge is queued. A missing or unreadable drive queues
 * ScriptIOError instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using MobileUI;

namespace IFCApplication
{
    /// <summary>
    /// Screen used to synchronize scripts between thumbdrive and local drive
    /// </summary>
    public class ScriptSynchronizationScreen : HalfScreenControl
    {
        /// <summary>
        /// Radio group shared by the three direction buttons only; the confirmation button is not
        /// in it, so its checked state is read on its own.
        /// </summary>
        private FluidRadioGroup group;
        private System.ComponentModel.IContainer components;
        private MobileUI.FluidRadioButton bothWaysRadioButton;
        private MobileUI.FluidRadioButton onlyToThumbdriveRadioButton;
        private MobileUI.FluidRadioButton onlyFromThumbdriveRadioButton;
        private MobileUI.FluidButton startButton;
        private MobileUI.FluidButton backButton;
        private MobileUI.FluidRadioButton confirmStepsRadioButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// Constructor
        /// </summary>
        public ScriptSynchronizationScreen()
        {
            // Must run first, because the buttons wired below are created here.
            InitializeComponent();

            group = new FluidRadioGroup();
            
            onlyFromThumbdriveRadioButton.Group = group;
            onlyToThumbdriveRadioButton.Group = group;
            bothWaysRadioButton.Group = group;

            // Each direction button carries its enum value, so the group's Value can be cast
            // straight to SynchronizationDirection in startButton_Click.
            onlyFromThumbdriveRadioButton.Value = SynchronizationDirection.FromThumbDrive;
            onlyToThumbdriveRadioButton.Value = SynchronizationDirection.ToThumbDrive;
            bothWaysRadioButton.Value = SynchronizationDirection.BothWays;
        }

        /// <summary>
        /// Resets the synchronization options when the screen is shown
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            // Every showing resets to both ways with confirmation enabled, whatever was chosen
            // last time.
            group.Value = SynchronizationDirection.BothWays;
            confirmStepsRadioButton.IsChecked = false;
        }

        #region User Action

        /// <summary>
        /// Back button handler
        /// </summary>
        private void backButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        /// <summary>
        /// Start synchronization
        /// 
        /// 1 - search first valid path of the script folder on thumbdrive
        /// 2 - if none found, go back to settings
        /// 3 - otherwise, make up the list of script sync steps
        /// 4 - proceed with automatic synchronization
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            // A missing drive is reported before any option is read or any step is built.
            if(!context.ScriptManager.SearchOnlyForThumbdrive())
            {
                context.LastErrorTitle = "USB Key Error";
                context.LastError = "USB key was not found\n Verify the thumbdrive is properly formatted and inserted";
                context.Executor.QueueEvent(GUIEvents.ScriptIOError);
                return;
            }

            SynchronizationDirection direction = (SynchronizationDirection) group.Value;
            context["SynchronizationDirection"] = direction;

            bool skipConfirmEachStep = confirmStepsRadioButton.IsChecked;
            context["SkipConfirmEachStep"] = skipConfirmEachStep;

            List<ScriptSyncStep> syncSteps = new List<ScriptSyncStep>();

            // Null means the drive could not be read. An empty list is not an error; with it,
            // every local script becomes a ToThumbDrive step when that direction is selected.
            List<Script> externalScripts = context.ScriptManager.SearchForScriptsOnThumbdrive();

            if (externalScripts == null)
            {
                context.LastErrorTitle = "USB Key Error";
                context.LastError = "There was an error while accessing the USB key\n Verify the USB key is properly formatted and inserted";
                context.Executor.QueueEvent(GUIEvents.ScriptIOError);
                return;
            }
            
            
            // check for differences in scripts to be synchronized from thumbdrive
            if (direction == SynchronizationDirection.FromThumbDrive || direction == SynchronizationDirection.BothWays)
            {
                foreach (Script external in externalScripts)
                {
                    // Names are compared after trimming, so "Assay " pairs with "Assay". Find
                    // takes the first match.
                    Script local = context.ScriptManager.Scripts.Find(delegate(Script s) { return s.Name.Trim() == external.Name.Trim(); });

                    // if the script is new, or the version on the USB key is newer, updated it
                    if (local == null || (local != null && local.ModifiedDateTime < external.ModifiedDateTime))
                    {
                        ScriptSyncStep step = new ScriptSyncStep();

                        step.Direction = SynchronizationDirection.FromThumbDrive;
                        step.ExternalScript = external;
                        step.LocalScript = local;
                        // Only overwrites ask for confirmation, and only when skipping was not
                        // chosen; new scripts are copied without asking.
                        step.Ask = (local != null) && !skipConfirmEachStep;
                        step.WillOverwrite = local != null;
                        step.ExternalScriptDateTime = external.ModifiedDateTime;

                        if (local != null)
                            step.LocalScriptDateTime = local.ModifiedDateTime;
                        
                        syncSteps.Add(step);
                    }
                }
            }

            // check for differences in stuff to be synchronized to thumbdrive
            if (direction == SynchronizationDirection.ToThumbDrive || direction == SynchronizationDirection.BothWays)
            {
                foreach (Script local in context.ScriptManager.Scripts)
                {
                    // Mirror of the check above for the local-to-thumbdrive direction. A script
                    // missing on the drive gets a step with a null ExternalScript.
                    Script external = externalScripts.Find(delegate(Script s) { return s.Name.Trim() == local.Name.Trim(); });

                    // if the script is new, or lesser version on the USB key, needs updating
                    if (external == null || (external != null && external.ModifiedDateTime < local.ModifiedDateTime))
                    {
                        ScriptSyncStep step = new ScriptSyncStep();

                        step.Direction = SynchronizationDirection.ToThumbDrive;
                        step.ExternalScript = external;
                        step.LocalScript = local;
                        step.Ask = (external != null) && !skipConfirmEachStep;
                        step.WillOverwrite = external != null;
                        step.LocalScriptDateTime = local.ModifiedDateTime;
                        
                        if (external != null)
                            step.ExternalScriptDateTime = external.ModifiedDateTime;

                        syncSteps.Add(step);
                    }
                }
            }           

            // pass param to execution
            context["SynchronizationSteps"] = syncSteps;

            // The step list is stored even when it is empty; with no steps, an info message and
            // AllScriptSynchronized are queued instead of Acknowledge.
            if (syncSteps.Count == 0)
            {
                context["InfoMessage"] = "There is no need to synchronize scripts";
                context.Executor.QueueEvent(GUIEvents.AllScriptSynchronized);
            }
            else
                context.Executor.QueueEvent(GUIEvents.Acknowledge);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bothWaysRadioButton = new MobileUI.FluidRadioButton();
            this.onlyToThumbdriveRadioButton = new MobileUI.FluidRadioButton();
            this.onlyFromThumbdriveRadioButton = new MobileUI.FluidRadioButton();
            this.startButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.confirmStepsRadioButton = new MobileUI.FluidRadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bothWaysRadioButton
            // 
            this.bothWaysRadioButton.BackColor = System.Drawing.Color.White;
            this.bothWaysRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.bothWaysRadioButton.Group = null;
            this.bothWaysRadioButton.IsChecked = false;
            this.bothWaysRadioButton.Location = new System.Drawing.Point(21, 139);
            this.bothWaysRadioButton.Name = "bothWaysRadioButton";
            this.bothWaysRadioButton.Size = new System.Drawing.Size(416, 44);
            this.bothWaysRadioButton.TabIndex = 8;
            this.bothWaysRadioButton.Text = "Synchronize both ways";
            this.bothWaysRadioButton.Value = null;
            // 
            // onlyToThumbdriveRadioButton
            // 
            this.onlyToThumbdriveRadioButton.BackColor = System.Drawing.Color.White;
            this.onlyToThumbdriveRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.onlyToThumbdriveRadioButton.Group = null;
            this.onlyToThumbdriveRadioButton.IsChecked = false;
            this.onlyToThumbdriveRadioButton.Location = new System.Drawing.Point(21, 89);
            this.onlyToThumbdriveRadioButton.Name = "onlyToThumbdriveRadioButton";
            this.onlyToThumbdriveRadioButton.Size = new System.Drawing.Size(416, 44);
            this.onlyToThumbdriveRadioButton.TabIndex = 9;
            this.onlyToThumbdriveRadioButton.Text = "Only update scripts on thumbdrive";
            this.onlyToThumbdriveRadioButton.Value = null;
            // 
            // onlyFromThumbdriveRadioButton
            // 
            this.onlyFromThumbdriveRadioButton.BackColor = System.Drawing.Color.White;
            this.onlyFromThumbdriveRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.onlyFromThumbdriveRadioButton.Group = null;
            this.onlyFromThumbdriveRadioButton.IsChecked = false;
            this.onlyFromThumbdriveRadioButton.Location = new System.Drawing.Point(21, 43);
            this.onlyFromThumbdriveRadioButton.Name = "onlyFromThumbdriveRadioButton";
            this.onlyFromThumbdriveRadioButton.Size = new System.Drawing.Size(416, 40);
            this.onlyFromThumbdriveRadioButton.TabIndex = 10;
            this.onlyFromThumbdriveRadioButton.Text = "Only update scripts on local drive";
            this.onlyFromThumbdriveRadioButton.Value = null;
            // 
            // startButton
            // 
            this.startButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.startButton.Location = new System.Drawing.Point(277, 302);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(360, 100);
            this.startButton.TabIndex = 6;
            this.startButton.Text = "START SYNCHRONIZE";
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(3, 302);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 7;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // confirmStepsRadioButton
            // 
            this.confirmStepsRadioButton.BackColor = System.Drawing.Color.White;
            this.confirmStepsRadioButton.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.confirmStepsRadioButton.Group = null;
            this.confirmStepsRadioButton.IsChecked = false;
            this.confirmStepsRadioButton.Location = new System.Drawing.Point(21, 229);
            this.confirmStepsRadioButton.Name = "confirmStepsRadioButton";
            this.confirmStepsRadioButton.Size = new System.Drawing.Size(314, 41);
            this.confirmStepsRadioButton.TabIndex = 8;
            this.confirmStepsRadioButton.Text = "Disable step-by-step confirmation";
            this.confirmStepsRadioButton.Value = null;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(366, 31);
            this.label1.Text = "Choose how to synchronize scripts:";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 198);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(313, 28);
            this.label2.Text = "Select synchronization options:";
            // 
            // ScriptSynchronizationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.confirmStepsRadioButton);
            this.Controls.Add(this.bothWaysRadioButton);
            this.Controls.Add(this.onlyToThumbdriveRadioButton);
            this.Controls.Add(this.onlyFromThumbdriveRadioButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.backButton);
            this.Name = "ScriptSynchronizationScreen";
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Helper structure to store information about changes in scripts
    /// Storing info about both external and local scripts helps so we
    /// can keep track of overwites when explicitly asking user
    /// </summary>
    public class ScriptSyncStep
    {
        /// <summary>
        /// For a new script, the side that does not yet exist is null: LocalScript for
        /// FromThumbDrive steps, ExternalScript for ToThumbDrive steps.
        /// </summary>
        public Script LocalScript;
        public Script ExternalScript;

        public SynchronizationDirection Direction;

        /// <summary>
        /// The time of a missing side is never set and stays at the DateTime default.
        /// </summary>
        public DateTime LocalScriptDateTime;
        public DateTime ExternalScriptDateTime;

        /// <summary>
        /// WillOverwrite is true exactly when both scripts exist. Ask is true only for overwrites
        /// made without the skip option.
        /// </summary>
        public bool WillOverwrite;
        public bool Ask;
    }
}
