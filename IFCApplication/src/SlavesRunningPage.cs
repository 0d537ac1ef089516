/*
 * Master-mode page that shows the progress of scripts running on this unit and on its locked
 * slaves. Each UpdateScreen call reads the context's own slave status to drive the step panel and
 * step bar. It then folds in every slave that has both requested and holds a lock and is running a
 * script, building one overall time window for the combined progress bar. The last shown step is
 * kept, so the panel's text and bitmap are reloaded only when the step changes.
 */
using System;

namespace IFCApplication
{
    using System.Drawing;
    using IFCInterface;
    using MobileUI;
    using System.Windows.Forms;

    public class SlavesRunningPage : MasterModePage
    {
        /// <summary>
        /// Step last pushed to the panel. It is compared by reference so the bitmap is not reloaded
        /// on every refresh.
        /// </summary>
        private ScriptStepDescription lastStep;
        private TimeSpan lastRemainTime;
        private System.ComponentModel.IContainer components;
        private FluidLabel labelRunStatus;
        private FluidProgressBar stepProgressBar;
        private RunningScriptPanel runningScriptPanel;
        private FluidTCProgressBar progressBar;

        public SlavesRunningPage()
        {
            InitializeComponent();
        }
		
        public override void UpdateScreen(bool isSwitching)
        {
            base.UpdateScreen(isSwitching);

            // These are sentinels: a MaxValue start means no start has been found yet, and any
            // real end time beats the MinValue end.
            DateTime startTime = DateTime.MaxValue;
            DateTime endTime = DateTime.MinValue;

            // When switching to this page, the cached step is dropped so the panel is refilled
            // even if the step is the same object.
            if (isSwitching)
                this.lastStep = null;

            bool running = false;
            if (context["SlavesScriptStartTime"] != null)
                startTime = (DateTime)context["SlavesScriptStartTime"];

            SlaveStatus masterStatus = this.context.Executor.CurrentSlaveStatus;
            if (masterStatus == SlaveStatus.RunningScript)
            {
                running = true;


                // When this unit is running, its own times replace any stored
                // SlavesScriptStartTime.
                startTime = this.context.ScriptStartTime;
                endTime = this.context.ScriptEndTime;

                if (!this.stepProgressBar.Visible)
                    this.stepProgressBar.Visible = true;
                this.stepProgressBar.Progress = this.context.StepProgress;

                if (this.context.CurrentScriptStepDescription != null && this.lastStep != this.context.CurrentScriptStepDescription)
                {
                    this.lastStep = this.context.CurrentScriptStepDescription;
                    this.runningScriptPanel.StepDescription = String.Format("{0}", this.lastStep.Name);
                    this.runningScriptPanel.StepBitmap = BitmapManager.GetBitmap(this.lastStep.BitmapPrefix, this.lastStep.BitmapIndex);
                }
            }
            else
            {
                if (this.runningScriptPanel.StepBitmap != null)
                    this.runningScriptPanel.StepBitmap = null;

                if (masterStatus == SlaveStatus.ScriptError || masterStatus == SlaveStatus.MajorError)
                    this.runningScriptPanel.StepDescription = "Error on Master";
                else if (this.runningScriptPanel.StepDescription != null)
                    this.runningScriptPanel.StepDescription = null;
                this.stepProgressBar.Visible = false;
            }

            foreach (SlaveIFC ifc in context.GroupMaster.Slaves)
            {
                if (ifc.RequestLock && ifc.IsLocked)
                {
                    SlaveStatus status = ifc.Status;
                    if (status == SlaveStatus.RunningScript)
                    {
                        running = true;
                        if (startTime == DateTime.MaxValue)
                            startTime = ifc.ScriptStartTime;
                        // Each slave's duration is laid on the shared start, so the end becomes
                        // the start plus the longest run. For example, a start of 10:00 with slave
                        // durations of 5 and 8 minutes gives an end of 10:08.
                        DateTime endTimeTemp = startTime + (ifc.ScriptEndTime - ifc.ScriptStartTime);
                        if (endTimeTemp > endTime)
                            endTime = endTimeTemp;
                    }
                }
            }

            if (running)
            {
                if (progressBar.StartTime != startTime)
                    progressBar.StartTime = startTime;

                DateTime now = DateTime.Now;
                lastRemainTime = endTime - now;
                progressBar.RemainingTime = lastRemainTime;
                progressBar.NowTime = now;
                // This is elapsed seconds over total seconds. The divisor is at least 1, so a zero
                // or negative window cannot divide by zero. For example, 120 s elapsed of 480 s
                // gives 0.25.
                float progress = (float)((now - startTime).TotalSeconds / Math.Max((endTime - startTime).TotalSeconds,1.0));
                if (progressBar.Progress != progress)
                    progressBar.Progress = progress;

            }
            else
            {
                if (progressBar.Progress != 0.0f)
                    progressBar.Progress = 0.0f;
            }
        }

        #region Component Designer generated code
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlavesRunningPage));
            this.labelRunStatus = new MobileUI.FluidLabel();
            this.stepProgressBar = new MobileUI.FluidProgressBar();
            this.runningScriptPanel = new MobileUI.RunningScriptPanel();
            this.progressBar = new MobileUI.FluidTCProgressBar();
            this.SuspendLayout();
            // 
            // labelRunStatus
            // 
            this.labelRunStatus.BackColor = System.Drawing.Color.White;
            this.labelRunStatus.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.labelRunStatus.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.labelRunStatus.IsError = false;
            this.labelRunStatus.IsRemind = false;
            this.labelRunStatus.Location = new System.Drawing.Point(4, 4);
            this.labelRunStatus.Name = "labelRunStatus";
            this.labelRunStatus.Size = new System.Drawing.Size(633, 38);
            this.labelRunStatus.TabIndex = 10;
            this.labelRunStatus.Text = "Scripts are running...";
            this.labelRunStatus.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // stepProgressBar
            // 
            this.stepProgressBar.Location = new System.Drawing.Point(53, 214);
            this.stepProgressBar.Name = "stepProgressBar";
            this.stepProgressBar.Progress = 0F;
            this.stepProgressBar.Size = new System.Drawing.Size(206, 11);
            this.stepProgressBar.TabIndex = 8;
            this.stepProgressBar.Text = "fluidProgressBar1";
            // 
            // runningScriptPanel
            // 
            this.runningScriptPanel.BackgroundBitmap = ((System.Drawing.Bitmap)(resources.GetObject("runningScriptPanel.BackgroundBitmap")));
            this.runningScriptPanel.EndTime = null;
            this.runningScriptPanel.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.runningScriptPanel.Location = new System.Drawing.Point(0, 0);
            this.runningScriptPanel.Name = "runningScriptPanel";
            this.runningScriptPanel.Size = new System.Drawing.Size(640, 298);
            this.runningScriptPanel.StartTime = null;
            this.runningScriptPanel.StepBitmap = null;
            this.runningScriptPanel.StepDescription = "";
            this.runningScriptPanel.TabIndex = 9;
            this.runningScriptPanel.Text = "runningScriptPanel1";
            // 
            // progressBar
            // 
            this.progressBar.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.progressBar.Location = new System.Drawing.Point(53, 245);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(534, 30);
            this.progressBar.TabIndex = 11;
            this.progressBar.Text = "fluidTCProgressBar1";
            // 
            // SlavesRunningPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelRunStatus);
            this.Controls.Add(this.stepProgressBar);
            this.Controls.Add(this.runningScriptPanel);
            this.Name = "SlavesRunningPage";
            this.Size = new System.Drawing.Size(640, 325);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
