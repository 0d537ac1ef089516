/*
 * Shows the progress of the current script run and sets up three buttons from the executor's run
 * status. ShowScreen clears the cached values, so the next UpdateScreen redraws everything. The
 * panel and progress bars are reset only when a different script has become current. UpdateScreen
 * is called repeatedly: it compares the context's step, status and start time with the cached
 * copies and redraws only what changed, unless isSwitching forces the step and status redraw. The
 * three trigger-event fields link UpdateScreen to the click handlers. A click queues its field's
 * event on the executor only when that field is non-null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
    public class RunningScreen : HalfScreenControl
    {
        private System.ComponentModel.IContainer components;

        private FluidButton fluidButtonAbort;

        private FluidButton fluidButtonPause;

        private FluidButton fluidButtonEject;

        private FluidProgressBar stepProgressBar;

        private FluidLabel labelRunStatus;

        private RunningScriptPanel runningScriptPanel1;

        private FluidTCProgressBar progressBar;
        /// <summary>
        /// Null means no status has been drawn since ShowScreen, which forces the next status
        /// redraw. After each redraw it holds the status just drawn, so the Aborting case can read
        /// the previous one.
        /// </summary>
        private ScriptRunStatus? lastStatus;

        /// <summary>
        /// Compared by reference-style inequality with the context's current step, so the step area
        /// is only redrawn when the step object changes.
        /// </summary>
        private ScriptStepDescription lastStep;

        private DateTime? lastStartTime;

        private DateTime? lastEndTime;

        /// <summary>
        /// The event the abort button queues in the current status. Null makes a click do nothing,
        /// which is how transitional states block input.
        /// </summary>
        private string abortTriggerEvent;

        private string pauseTriggerEvent;

        private string ejectTriggerEvent;

        /// <summary>
        /// Lets ShowScreen tell a reshow of the same script, which keeps the displayed values, from
        /// a new script, which clears them.
        /// </summary>
        private Script lastScript;

        public RunningScreen()
        {
            this.InitializeComponent();
        }

        public override void ShowScreen()
        {
            base.ShowScreen();
            this.lastStatus = null;
            this.lastStartTime = null;
            this.lastEndTime = null;
            // A fresh placeholder instead of null, so the next update sees a change even when the
            // context's current step is null.
            this.lastStep = new ScriptStepDescription("", null, -1);
            // The panel and bars are cleared only for a new script. Reshowing the same script
            // keeps its last step and progress on screen until UpdateScreen overwrites them.
            if (this.lastScript != this.context.CurrentScript)
            {
                this.lastScript = this.context.CurrentScript;
                this.runningScriptPanel1.StartTime = null;
                this.runningScriptPanel1.EndTime = null;
                this.runningScriptPanel1.StepDescription = "";
                this.runningScriptPanel1.StepBitmap = null;
                this.progressBar.Progress = 0f;
                this.stepProgressBar.Progress = 0f;
            }
            // Clicks queue nothing until UpdateScreen has drawn a status and set the triggers
            // again.
            this.abortTriggerEvent = null;
            this.pauseTriggerEvent = null;
            this.ejectTriggerEvent = null;
        }

        /// <summary>
        /// Redraws the step, then the buttons and label, then the timing bars. Passing true redraws
        /// the step and status even when they have not changed.
        /// </summary>
        public override void UpdateScreen(bool isSwitching)
        {
            ScriptRunStatus currentScriptRunStatus = this.context.Executor.CurrentScriptRunStatus;
            if (this.lastStep != this.context.CurrentScriptStepDescription || isSwitching)
            {
                this.lastStep = this.context.CurrentScriptStepDescription;
                if (this.lastStep != null)
                {
                    // Formatting through "{0}" turns a null Name into an empty string instead of
                    // passing null to the panel.
                    this.runningScriptPanel1.StepDescription = string.Format("{0}", this.lastStep.Name);
                    this.runningScriptPanel1.StepBitmap = BitmapManager.GetBitmap(this.lastStep.BitmapPrefix, this.lastStep.BitmapIndex);
                }
                else
                {
                    this.runningScriptPanel1.StepDescription = "";
                    this.runningScriptPanel1.StepBitmap = null;
                }
            }
            // For example, going from Running to Paused fails the equality check, so the label and
            // buttons are rebuilt, and the pause button becomes RESUME queuing ResumeScript.
            if (!this.lastStatus.HasValue || this.lastStatus.Value != currentScriptRunStatus || isSwitching)
            {
                string name = this.context.CurrentScript.Name;
                // Triggers start null, so any status whose case does not assign one leaves that
                // button inert.
                this.abortTriggerEvent = null;
                this.pauseTriggerEvent = null;
                this.ejectTriggerEvent = null;
                string text = null;
                string text2 = null;
                string text3 = null;
                // Local mapping: text, visible2 and enabled2 belong to the pause button; text2,
                // visible and enabled to the abort button; text3, visible3 and enabled3 to the
                // eject button. Defaults are visible, disabled and null text. A status with no
                // case keeps these defaults.
                bool visible = true;
                bool visible2 = true;
                bool visible3 = true;
                bool enabled = false;
                bool enabled2 = false;
                bool enabled3 = false;
                ScriptRunStatus scriptRunStatus = currentScriptRunStatus;
                switch (scriptRunStatus)
                {
                    // Idle only clears the label, so the buttons keep the defaults: shown,
                    // disabled and with null text.
                    case ScriptRunStatus.Idle:
                        this.labelRunStatus.Text = "";
                        break;
                    case ScriptRunStatus.Running:
                        this.labelRunStatus.Text = string.Format("{0} - Running...", name);
                        this.abortTriggerEvent = GUIEvents.PauseAndAbortScript;
                        this.pauseTriggerEvent = GUIEvents.PauseScript;
                        this.ejectTriggerEvent = null;
                        text = "PAUSE";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        // The pause button appears only if the current user may pause and the
                        // script has not disabled pausing. Abort and pause stay enabled either
                        // way.
                        visible2 = (this.context.CurrentUser.PausedAllowed && !this.context.CurrentScript.PauseDisabled);
                        enabled2 = true;
                        visible3 = false;
                        enabled3 = false;
                        visible = true;
                        enabled = true;
                        break;
                    // Transitional states such as Pausing, Ejecting, Loading and Resuming keep the
                    // buttons shown but disabled, with null triggers, so no second command can be
                    // queued mid-transition.
                    case ScriptRunStatus.Pausing:
                        this.labelRunStatus.Text = string.Format("{0} - Pausing...", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "PAUSE";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = true;
                        enabled2 = false;
                        visible3 = false;
                        enabled3 = false;
                        visible = true;
                        enabled = false;
                        break;
                    case ScriptRunStatus.Paused:
                        this.labelRunStatus.Text = string.Format("{0} - Paused", name);
                        // When already paused, abort queues Cancel rather than
                        // PauseAndAbortScript, and the third button is live to queue Eject.
                        this.abortTriggerEvent = GUIEvents.Cancel;
                        this.pauseTriggerEvent = GUIEvents.ResumeScript;
                        this.ejectTriggerEvent = IFCEvents.Eject;
                        text = "RESUME";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = true;
                        enabled2 = true;
                        visible3 = true;
                        enabled3 = true;
                        visible = true;
                        enabled = true;
                        break;
                    // Ejecting, Ejected and Loading all keep the "Paused" label, because the run
                    // is still paused while the cartridge is handled.
                    case ScriptRunStatus.Ejecting:
                        this.labelRunStatus.Text = string.Format("{0} - Paused", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "RESUME";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = true;
                        enabled2 = false;
                        visible3 = true;
                        enabled3 = false;
                        visible = true;
                        enabled = false;
                        break;
                    // After an eject, the third button turns into LOAD and queues Load. Resume
                    // stays disabled until loading is done.
                    case ScriptRunStatus.Ejected:
                        this.labelRunStatus.Text = string.Format("{0} - Paused", name);
                        this.abortTriggerEvent = GUIEvents.Cancel;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = IFCEvents.Load;
                        text = "RESUME";
                        text2 = "ABORT";
                        text3 = "LOAD";
                        visible2 = true;
                        enabled2 = false;
                        visible3 = true;
                        enabled3 = true;
                        visible = true;
                        enabled = true;
                        break;
                    case ScriptRunStatus.Loading:
                        this.labelRunStatus.Text = string.Format("{0} - Paused", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "RESUME";
                        text2 = "ABORT";
                        text3 = "LOAD";
                        visible2 = true;
                        enabled2 = false;
                        visible3 = true;
                        enabled3 = false;
                        visible = true;
                        enabled = false;
                        break;
                    // While the script is starting, all three buttons are hidden.
                    case ScriptRunStatus.LoadingScript:
                        this.labelRunStatus.Text = string.Format("{0} - Starting...", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "PAUSE";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = false;
                        enabled2 = false;
                        visible3 = false;
                        enabled3 = false;
                        visible = false;
                        enabled = false;
                        break;
                    case ScriptRunStatus.Resuming:
                        this.labelRunStatus.Text = string.Format("{0} - Resuming...", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "RESUME";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = true;
                        enabled2 = false;
                        visible3 = true;
                        enabled3 = false;
                        visible = true;
                        enabled = false;
                        break;
                    // Finishing also hides all three buttons, like LoadingScript.
                    case ScriptRunStatus.Finishing:
                        this.labelRunStatus.Text = string.Format("{0} - Finishing...", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "PAUSE";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = false;
                        enabled2 = false;
                        visible3 = false;
                        enabled3 = false;
                        visible = false;
                        enabled = false;
                        break;
                    case ScriptRunStatus.Aborting:
                        this.labelRunStatus.Text = string.Format("{0} - Aborting...", name);
                        this.abortTriggerEvent = null;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        // The labels follow the status before Aborting, because lastStatus is
                        // updated only after this switch. From Running this gives PAUSE and LOAD;
                        // from Paused it gives RESUME and EJECT. Only the disabled abort button is
                        // visible, so just its label shows.
                        if (this.lastStatus.HasValue && this.lastStatus.Value == ScriptRunStatus.Running)
                        {
                            text = "PAUSE";
                        }
                        else
                        {
                            text = "RESUME";
                        }
                        text2 = "ABORT";
                        if (this.lastStatus.HasValue && this.lastStatus.Value == ScriptRunStatus.Paused)
                        {
                            text3 = "EJECT";
                        }
                        else
                        {
                            text3 = "LOAD";
                        }
                        visible2 = false;
                        enabled2 = false;
                        visible3 = false;
                        enabled3 = false;
                        visible = true;
                        enabled = false;
                        break;
                    // Error leaves only the abort button usable, and it queues Cancel.
                    case ScriptRunStatus.Error:
                        this.labelRunStatus.Text = string.Format("{0} - Error", name);
                        this.abortTriggerEvent = GUIEvents.Cancel;
                        this.pauseTriggerEvent = null;
                        this.ejectTriggerEvent = null;
                        text = "PAUSE";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = false;
                        enabled2 = false;
                        visible3 = false;
                        enabled3 = false;
                        visible = true;
                        enabled = true;
                        break;
                    // The label shows the context's last error text. The pause button is
                    // relabelled EJECT and queues Eject, the third button queues Load, and abort
                    // keeps a Cancel trigger but is disabled.
                    case ScriptRunStatus.LoadingError:
                        this.labelRunStatus.Text = this.context.LastError;
                        this.abortTriggerEvent = GUIEvents.Cancel;
                        this.pauseTriggerEvent = IFCEvents.Eject;
                        this.ejectTriggerEvent = IFCEvents.Load;
                        text = "EJECT";
                        text2 = "ABORT";
                        text3 = "LOAD";
                        visible2 = true;
                        enabled2 = true;
                        visible3 = true;
                        enabled3 = true;
                        visible = true;
                        enabled = false;
                        // An error message containing "barcode" in any case sets SkipBarcodeScan
                        // on the context while the screen is drawn, before any click. The third
                        // button then reads IGNORE but still queues Load.
                        if (this.context.LastError != null && this.context.LastError.IndexOf("barcode", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            this.context.SkipBarcodeScan = true;
                            text3 = "IGNORE";
                        }
                        break;
                    // Mirrors LoadingError: the pause button becomes LOAD and queues Load, while
                    // the third button keeps EJECT to retry Eject.
                    case ScriptRunStatus.EjectingError:
                        this.labelRunStatus.Text = this.context.LastError;
                        this.abortTriggerEvent = GUIEvents.Cancel;
                        this.pauseTriggerEvent = IFCEvents.Load;
                        this.ejectTriggerEvent = IFCEvents.Eject;
                        text = "LOAD";
                        text2 = "ABORT";
                        text3 = "EJECT";
                        visible2 = true;
                        enabled2 = true;
                        visible3 = true;
                        enabled3 = true;
                        visible = true;
                        enabled = false;
                        break;
                }
                // The computed settings are applied only after the switch, so every case goes
                // through the same assignments.
                this.fluidButtonEject.Visible = visible3;
                this.fluidButtonAbort.Visible = visible;
                this.fluidButtonPause.Visible = visible2;
                this.fluidButtonAbort.Enabled = enabled;
                this.fluidButtonPause.Enabled = enabled2;
                this.fluidButtonEject.Enabled = enabled3;
                this.fluidButtonAbort.Text = text2;
                this.fluidButtonPause.Text = text;
                this.fluidButtonEject.Text = text3;
                // Recorded last, so an unchanged status skips this whole block on later calls.
                this.lastStatus = currentScriptRunStatus;
            }
            // The start time is pushed to the progress bar only when it changes from the cached
            // value.
            if (!this.lastStartTime.HasValue || this.lastStartTime.Value != this.context.ScriptStartTime)
            {
                this.lastStartTime = this.context.ScriptStartTime;
                this.progressBar.StartTime = this.lastStartTime.Value;
            }
            // Taken once, so the remaining time and the bar's current time agree within one
            // update.
            DateTime now = DateTime.Now;
            if (!this.lastEndTime.HasValue || this.lastEndTime.Value != this.context.ScriptEndTime)
            {
                this.lastEndTime = this.context.ScriptEndTime;
            }
            // Recomputed on every call. For example, an end time of 10:05:00 and a now of 10:03:30
            // give 1:30 remaining, and the value goes negative once the end time has passed.
            this.progressBar.RemainingTime = this.context.ScriptEndTime - now;
            this.progressBar.NowTime = now;
            this.progressBar.Progress = this.context.ScriptProgress;
            this.stepProgressBar.Progress = this.context.StepProgress;
        }

        /// <summary>
        /// The three click handlers depend on the trigger fields set in UpdateScreen. A null
        /// trigger makes the click a no-op instead of an error.
        /// </summary>
        private void fluidButtonAbort_Click(object sender, EventArgs e)
        {
            if (this.abortTriggerEvent != null)
            {
                this.context.Executor.QueueEvent(this.abortTriggerEvent);
            }
        }

        private void fluidButtonPause_Click(object sender, EventArgs e)
        {
            if (this.pauseTriggerEvent != null)
            {
                this.context.Executor.QueueEvent(this.pauseTriggerEvent);
            }
        }

        private void fluidButtonEject_Click(object sender, EventArgs e)
        {
            if (this.ejectTriggerEvent != null)
            {
                this.context.Executor.QueueEvent(this.ejectTriggerEvent);
            }
        }

        /// <summary>
        /// Forces a full status redraw, which sets enablement and triggers from the current status
        /// again.
        /// </summary>
        public override void EnableActionButtons()
        {
            this.UpdateScreen(true);
        }
        /// <summary>
        /// Disposes the designer component container, if one exists, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        /// <summary>
        /// Builds the layout: a 640x298 panel at the origin with the status label, step bar and
        /// overall bar over it, and three 200x100 buttons along the bottom in the order pause,
        /// eject, abort. The panel is added last, which puts it at the back of the z-order under
        /// the controls it overlaps.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(RunningScreen));
            this.labelRunStatus = new FluidLabel();
            this.stepProgressBar = new FluidProgressBar();
            this.fluidButtonEject = new FluidButton();
            this.fluidButtonPause = new FluidButton();
            this.fluidButtonAbort = new FluidButton();
            this.runningScriptPanel1 = new RunningScriptPanel();
            this.progressBar = new FluidTCProgressBar();
            base.SuspendLayout();
            this.labelRunStatus.BackColor = Color.White;
            this.labelRunStatus.Font = new System.Drawing.Font("Arial", 16f, FontStyle.Bold);
            this.labelRunStatus.HorizontalAlignment = StringAlignment.Center;
            this.labelRunStatus.IsError = false;
            this.labelRunStatus.IsRemind = false;
            this.labelRunStatus.Location = new Point(4, 4);
            this.labelRunStatus.Name = "labelRunStatus";
            this.labelRunStatus.Size = new Size(633, 38);
            this.labelRunStatus.TabIndex = 6;
            this.labelRunStatus.Text = "Script is running...";
            this.labelRunStatus.VerticalAlignment = StringAlignment.Center;
            this.stepProgressBar.Location = new Point(53, 214);
            this.stepProgressBar.Name = "stepProgressBar";
            this.stepProgressBar.Progress = 0f;
            this.stepProgressBar.Size = new Size(206, 11);
            this.stepProgressBar.TabIndex = 3;
            this.stepProgressBar.Text = "fluidProgressBar1";
            this.fluidButtonEject.Font = new System.Drawing.Font("Arial", 22f, FontStyle.Bold);
            this.fluidButtonEject.Location = new Point(219, 302);
            this.fluidButtonEject.Name = "fluidButtonEject";
            this.fluidButtonEject.Size = new Size(200, 100);
            this.fluidButtonEject.TabIndex = 1;
            this.fluidButtonEject.Text = "EJECT";
            this.fluidButtonEject.Click += new EventHandler(this.fluidButtonEject_Click);
            this.fluidButtonPause.Font = new System.Drawing.Font("Arial", 22f, FontStyle.Bold);
            this.fluidButtonPause.Location = new Point(3, 302);
            this.fluidButtonPause.Name = "fluidButtonPause";
            this.fluidButtonPause.Size = new Size(200, 100);
            this.fluidButtonPause.TabIndex = 1;
            this.fluidButtonPause.Text = "PAUSE";
            this.fluidButtonPause.Click += new EventHandler(this.fluidButtonPause_Click);
            this.fluidButtonAbort.Font = new System.Drawing.Font("Arial", 22f, FontStyle.Bold);
            this.fluidButtonAbort.Location = new Point(437, 302);
            this.fluidButtonAbort.Name = "fluidButtonAbort";
            this.fluidButtonAbort.Size = new Size(200, 100);
            this.fluidButtonAbort.TabIndex = 1;
            this.fluidButtonAbort.Text = "ABORT";
            this.fluidButtonAbort.Click += new EventHandler(this.fluidButtonAbort_Click);
            this.runningScriptPanel1.BackgroundBitmap = (Bitmap)componentResourceManager.GetObject("runningScriptPanel1.BackgroundBitmap");
            this.runningScriptPanel1.EndTime = null;
            this.runningScriptPanel1.Font = new System.Drawing.Font("Arial", 11f, FontStyle.Bold);
            this.runningScriptPanel1.Location = new Point(0, 0);
            this.runningScriptPanel1.Name = "runningScriptPanel1";
            this.runningScriptPanel1.Size = new Size(640, 298);
            this.runningScriptPanel1.StartTime = null;
            this.runningScriptPanel1.StepBitmap = null;
            this.runningScriptPanel1.StepDescription = "";
            this.runningScriptPanel1.TabIndex = 5;
            this.runningScriptPanel1.Text = "runningScriptPanel1";
            this.progressBar.Font = new System.Drawing.Font("Arial", 11f, FontStyle.Bold);
            this.progressBar.Location = new Point(53, 251);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(534, 30);
            this.progressBar.TabIndex = 7;
            this.progressBar.Text = "fluidTCProgressBar1";
            base.AutoScaleMode = AutoScaleMode.None;
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.labelRunStatus);
            base.Controls.Add(this.stepProgressBar);
            base.Controls.Add(this.fluidButtonEject);
            base.Controls.Add(this.fluidButtonPause);
            base.Controls.Add(this.fluidButtonAbort);
            base.Controls.Add(this.runningScriptPanel1);
            base.Name = "RunningScreen";
            base.ResumeLayout(false);
        }
    }
}
