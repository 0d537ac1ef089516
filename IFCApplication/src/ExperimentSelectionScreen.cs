/*
 * Lists the scripts the operator may run, filtered by user role, by barcode prefix and, when RFID
 * hardware is configured, by the chip's script index. A click on a script stores it, along with
 * any matching chip runs, in the shared context and queues ScriptSelected for the executor.
 * ShowScreen and UpdateScreen rebuild the list only when its inputs changed since the last
 * rebuild. The Eject button queues an event, and the Quit button stops every state machine and
 * ends the process. EjectLoadPausedScreen is an empty control that holds only its component
 * container.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MobileUI;

namespace IFCApplication
{
    /// <summary>
    /// Plain user control with no child controls; its designer method only creates the component
    /// container that Dispose releases.
    /// </summary>
    public class EjectLoadPausedScreen : UserControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        public EjectLoadPausedScreen()
        {
            InitializeComponent();
        }
    }

    public class ExperimentSelectionScreen : ScreenControl, IItemDraw
    {
        /// <summary>
        /// One format, top-left aligned, shared by the script name and description drawing in
        /// DrawItem.
        /// </summary>
        StringFormat scriptNameFormat;
        /// <summary>
        /// The barcode, user and script index used by the last rebuild in ShowScreen; a mismatch
        /// with the context forces a rebuild. lastScriptIndex starts at 0 while ShowScreen uses -1
        /// without RFID, so the first ShowScreen on such hardware always rebuilds.
        /// </summary>
        string lastBarcode;
        User lastUser;
        int lastScriptIndex;
        private System.ComponentModel.IContainer components;
        private MobileUI.FluidButton fluidButtonManageScripts;
        private MobileUI.FluidButton fluidButtonEject;
        private MobileUI.FluidPagedList scriptList;
        private MobileUI.FluidLabel fluidLabel1;

        public ExperimentSelectionScreen()
        {
            InitializeComponent();
            scriptNameFormat = new StringFormat();
            scriptNameFormat.Alignment = StringAlignment.Near;
            scriptNameFormat.LineAlignment = StringAlignment.Near;
            // Makes the paged list call DrawItem on this screen to paint each item.
            scriptList.Drawer = this;
            scriptList.ItemClicked += new ItemClickEventHandler(scriptList_ItemClicked);
        }

        void scriptList_ItemClicked(object sender, ItemClickArgs e)
        {
            // Clicks are ignored while the executor is busy, so no selection can start during
            // other work.
            if (context.IsBusy)
                return;
            // The chip-run entries are cleared before the lookup, so a failed or skipped lookup
            // never leaves results from an earlier selection.
            context.CurrentScript = e.Data as Script;
            context["MatchingChipRuns"] = null;
            context["ChipRun"] = null;
            try
            {
                // The chip-run lookup runs only when the database is enabled with a non-empty
                // address, and the user is either not logged in or logged in as a database user.
                if (context.SoftwareConfiguration.IsTopazEnabled && !string.IsNullOrEmpty(context.NetworkConfiguration.TopazDatabaseAddress))
                {
                    if ((context.IsLoggedIn && (User)context["LoginUser"] is TopazUser) || !context.IsLoggedIn)
                    {
                        // The script needs the lookup only if it has a parameter named ChipRun,
                        // matched without regard to case.
                        ScriptParameter chipRunParameter = context.CurrentScript.Parameters.Find(delegate(ScriptParameter p) { return String.Compare("ChipRun", p.Name, true) == 0; });
                        if (chipRunParameter != null)
                        {
                            List<ChipRun> chipRuns;
                            // Without a barcode, every chip run that has no barcode is offered.
                            // With a barcode, the matching runs are offered, and a single exact
                            // barcode match is also preselected as ChipRun.
                            if (string.IsNullOrEmpty(context.CurrentBarcode))
                            {
                                chipRuns = context.TopazDatabase.GetAllChipRunsWithoutBarcode();
                            }
                            else
                            {
                                chipRuns = context.TopazDatabase.GetChipRuns(context.CurrentBarcode);
                                if (chipRuns.Count == 1 && chipRuns[0].Barcode == context.CurrentBarcode)
                                {
                                    context["ChipRun"] = chipRuns[0];
                                }
                            }
                            context["MatchingChipRuns"] = chipRuns;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A database failure queues DatabaseError, but the code still falls through to
                // queue ScriptSelected, so both events are queued, the error first.
                context.LastErrorTitle = "Topaz database error";
                context.LastError = "Unable to acccess chip runs in topaz database";
                context.LastException = ex;
                context.Executor.QueueEvent(IFCEvents.DatabaseError);
            }
            context.Executor.QueueEvent(GUIEvents.ScriptSelected);
        }

        private void fluidButtonEject_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(IFCEvents.Eject);
        }

        /// <summary>
        /// Shutdown order: animations off, IFC exit, then the script environment, GUI, IFC and
        /// executor are stopped before the process is killed. Any exception during the final
        /// termination is swallowed.
        /// </summary>
        private void fluidButtonManageScripts_Click(object sender, EventArgs e)
        {
            // Disable all animations
            Resources.DisableAnimations();

            // Stop IFC and other SM
            context.IFC.Exit();
            context.ScriptEnvironment.Stop();
            context.GUI.Stop();
            context.IFC.Stop();
            context.Executor.Stop();

            // Very ugly way to invoke the process quiting
            try
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                Application.Exit();
            }
            catch
            {
            }
        }

        #region IItemDraw Members

        /// <summary>
        /// Paints one list cell. Data that is not a Script draws nothing. The name sits at x 30, y
        /// 15, 24 px short of the right edge; the description starts at y 35 and only fits when the
        /// cell is at least 40 px tall. Example: a 316 by 100 cell gives a 262 by 20 name box and a
        /// 262 by 60 description box.
        /// </summary>
        public void DrawItem(Graphics g, int width, int height, object data)
        {
            Script script = data as Script;

            if (script != null)
            {
                Resources.DrawScaledGraphicalItem(GraphicalItemType.PanelEven, 0, g, new Rectangle(0, 0, width, height));
                Resources.DrawString(this, g, string.IsNullOrEmpty(script.Name) ? "[Unnamed]" : script.Name, scriptList.Font, Resources.Brush(Resources.BrushNames.Black), new RectangleF(30, 15, width - 54, 20), scriptNameFormat);
                if (height >= 40 && !string.IsNullOrEmpty(script.Description))
                {
                    Resources.DrawString(this, g, script.Description, scriptList.Font, Resources.Brush(Resources.BrushNames.Gray1), new RectangleF(30, 35, width - 54, height - 40), scriptNameFormat);
                }
            }

        }

        #endregion

        #region Screen Members

        /// <summary>
        /// Check selected script for update
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();
            
            // Without RFID the index stays -1, which no DisplayOrder filter is applied against,
            // because the RFID branch below is then never taken.
            int scriptDisplayOrder = -1;
            if (context.HardwareConfiguration.RFID != null)
            {
                scriptDisplayOrder = context.CurrentChipStatus.ScriptIndex;
            }

            // The list is rebuilt when scripts were reloaded or when the barcode, the user or the
            // chip's script index differs from the last rebuild; otherwise the existing items are
            // kept.
            if (context.ScriptManager.WasUpdated || lastBarcode != context.CurrentBarcode || lastUser != context.CurrentUser || scriptDisplayOrder != lastScriptIndex)
            {
                scriptList.Items.Clear();
                foreach (Script script in context.ScriptManager.Scripts)
                {
                    // Hidden scripts are listed only for technical-support users.
                    if (!script.Hidden || context.CurrentUser.IsTechnicalSupport)
                    {
                        if (context.HardwareConfiguration.RFID == null)
                        {
                            // A script with no prefixes, or an empty barcode, is always listed.
                            // Otherwise the barcode must start with one of the script's integer
                            // prefixes as text; for example, prefix 12 matches barcode 12345. The
                            // break stops a script from being added twice.
                            if (string.IsNullOrEmpty(context.CurrentBarcode) || script.ChipPrefixes.Count == 0)
                            {
                                scriptList.Items.Add(script);
                            }
                            else
                            {
                                foreach (int p in script.ChipPrefixes)
                                {
                                    if (context.CurrentBarcode.StartsWith(p.ToString()))
                                    {
                                        scriptList.Items.Add(script);
                                        break;
                                    }
                                }
                            }
                        }
                        else // RFID instead
                        {
                            // Same prefix rule as above, but every candidate must also have a
                            // DisplayOrder equal to the chip's script index.
                            if (string.IsNullOrEmpty(context.CurrentBarcode) || script.ChipPrefixes.Count == 0)
                            {
                                if (script.DisplayOrder == scriptDisplayOrder)
                                {
                                    scriptList.Items.Add(script);
                                }
                            }
                            else
                            {
                                foreach (int p in script.ChipPrefixes)
                                {
                                    if (context.CurrentBarcode.StartsWith(p.ToString()) && script.DisplayOrder == scriptDisplayOrder)
                                    {
                                        scriptList.Items.Add(script);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // The list is refreshed only after all its items are added. WasUpdated is then
                // reset and the inputs are remembered, so the next call skips the rebuild unless
                // something changes.
                scriptList.UpdateItems();
                context.ScriptManager.WasUpdated = false;
                lastBarcode = context.CurrentBarcode;
                lastUser = context.CurrentUser;
                // The Quit button is shown only to technical-support users.
                fluidButtonManageScripts.Visible = context.CurrentUser.IsTechnicalSupport;
                lastScriptIndex = scriptDisplayOrder;
            }
        }


        /// <summary>
        /// Rebuilds only on script or user change and applies the RFID DisplayOrder filter.
        /// lastBarcode and lastScriptIndex are left unchanged.
        /// </summary>
        public override void UpdateScreen(bool isSwitching)
        {
            // Nothing happens while switching screens.
            if (!isSwitching)
            {
                if (context.ScriptManager.WasUpdated || lastUser != context.CurrentUser)
                {
                    scriptList.Items.Clear();
                    foreach (Script script in context.ScriptManager.Scripts)
                    {
                        // The RFID index check uses the chip status directly rather than the
                        // cached index, so it matches ShowScreen's filter for the same inputs.
                        if ((!script.Hidden || context.CurrentUser.IsTechnicalSupport) && (context.HardwareConfiguration.RFID == null || script.DisplayOrder == context.CurrentChipStatus.ScriptIndex))
                        {
                            if (string.IsNullOrEmpty(context.CurrentBarcode) || script.ChipPrefixes.Count == 0)
                            {
                                scriptList.Items.Add(script);
                            }
                            else
                            {
                                foreach (int p in script.ChipPrefixes)
                                {
                                    if (context.CurrentBarcode.StartsWith(p.ToString()))
                                    {
                                        scriptList.Items.Add(script);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    scriptList.UpdateItems();
                    context.ScriptManager.WasUpdated = false;
                    lastUser = context.CurrentUser;
                    fluidButtonManageScripts.Visible = context.CurrentUser.IsTechnicalSupport;
                }
            }
        }

        #endregion



        private void userButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Users);
        }

        private void toolButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Tools);
        }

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fluidButtonEject = new MobileUI.FluidButton();
            this.fluidButtonManageScripts = new MobileUI.FluidButton();
            this.scriptList = new MobileUI.FluidPagedList();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // fluidButtonEject
            // 
            this.fluidButtonEject.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
            this.fluidButtonEject.Location = new System.Drawing.Point(3, 228);
            this.fluidButtonEject.Name = "fluidButtonEject";
            this.fluidButtonEject.Size = new System.Drawing.Size(274, 119);
            this.fluidButtonEject.TabIndex = 3;
            this.fluidButtonEject.Text = "EJECT";
            this.fluidButtonEject.Click += new System.EventHandler(this.fluidButtonEject_Click);
            // 
            // fluidButtonManageScripts
            // 
            this.fluidButtonManageScripts.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidButtonManageScripts.Location = new System.Drawing.Point(496, 236);
            this.fluidButtonManageScripts.Name = "fluidButtonManageScripts";
            this.fluidButtonManageScripts.Size = new System.Drawing.Size(141, 85);
            this.fluidButtonManageScripts.TabIndex = 3;
            this.fluidButtonManageScripts.Text = "Quit";
            this.fluidButtonManageScripts.Click += new System.EventHandler(this.fluidButtonManageScripts_Click);
            // 
            // scriptList
            // 
            this.scriptList.BackColor = System.Drawing.Color.FromArgb(0, 88, 164);
            this.scriptList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.scriptList.GridSize = new System.Drawing.Size(2, 2);
            this.scriptList.Location = new System.Drawing.Point(0, 27);
            this.scriptList.Name = "scriptList";
            this.scriptList.Size = new System.Drawing.Size(640, 203);
            this.scriptList.Spacer = 4;
            this.scriptList.TabIndex = 4;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(0, 0);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(640, 27);
            this.fluidLabel1.TabIndex = 5;
            this.fluidLabel1.Text = "Select a script to run";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ExperimentSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.scriptList);
            this.Controls.Add(this.fluidButtonEject);
            this.Controls.Add(this.fluidButtonManageScripts);
            this.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.Name = "ExperimentSelectionScreen";
            this.Size = new System.Drawing.Size(640, 347);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
