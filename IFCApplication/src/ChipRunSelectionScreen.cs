/*
 * Offers the chip runs from context["MatchingChipRuns"] in a paged list and stores the chosen one
 * in context["ChipRun"]. The screen draws each list item itself through IItemDraw. Picking a run
 * queues ChipRunSelected. CANCEL and SKIP clear the selection and append Cancel or
 * SkipChipRunSelection, so the next step can tell an aborted choice from a skipped one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
    /// <summary>
    /// Screen to choose a chip run when uploading data
    /// </summary>
    public class ChipRunSelectionScreen : HalfScreenControl,IItemDraw
    {
        /// <summary>
        /// Shared by both text lines of an item; set in the constructor to align text to the
        /// top-left of its rectangle.
        /// </summary>
        StringFormat formatting;

        #region UI

        FluidLabel fluidLabel1;
        FluidPagedList chipRunList;
        FluidButton fluidButtonCancel;
        FluidButton fluidButtonSkip;

        private IContainer components;

        /// <summary>
        /// Releases the resources used by the ChipRunSelectionScreen
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources</param>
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
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.chipRunList = new MobileUI.FluidPagedList();
            this.fluidButtonCancel = new MobileUI.FluidButton();
            this.fluidButtonSkip = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(3, 3);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(634, 31);
            this.fluidLabel1.TabIndex = 7;
            this.fluidLabel1.Text = "Select a chip run";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chipRunList
            // 
            this.chipRunList.BackColor = System.Drawing.Color.FromArgb(0, 88, 164);
            this.chipRunList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.chipRunList.GridSize = new System.Drawing.Size(2, 2);
            this.chipRunList.Location = new System.Drawing.Point(0, 40);
            this.chipRunList.Name = "chipRunList";
            this.chipRunList.Size = new System.Drawing.Size(640, 240);
            this.chipRunList.Spacer = 4;
            this.chipRunList.TabIndex = 6;
            // 
            // fluidButtonCancel
            // 
            this.fluidButtonCancel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidButtonCancel.Location = new System.Drawing.Point(3, 302);
            this.fluidButtonCancel.Name = "fluidButtonCancel";
            this.fluidButtonCancel.Size = new System.Drawing.Size(200, 100);
            this.fluidButtonCancel.TabIndex = 5;
            this.fluidButtonCancel.Text = "CANCEL";
            this.fluidButtonCancel.Click += new System.EventHandler(this.fluidButtonCancel_Click);
            // 
            // fluidButtonSkip
            // 
            this.fluidButtonSkip.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidButtonSkip.Location = new System.Drawing.Point(440, 302);
            this.fluidButtonSkip.Name = "fluidButtonSkip";
            this.fluidButtonSkip.Size = new System.Drawing.Size(200, 100);
            this.fluidButtonSkip.TabIndex = 5;
            this.fluidButtonSkip.Text = "SKIP";
            this.fluidButtonSkip.Click += new System.EventHandler(this.fluidButtonSkip_Click);
            // 
            // ChipRunSelectionScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.chipRunList);
            this.Controls.Add(this.fluidButtonSkip);
            this.Controls.Add(this.fluidButtonCancel);
            this.Name = "ChipRunSelectionScreen";
            this.ResumeLayout(false);
        }
        #endregion
    

        /// <summary>
        /// Creates a new ChipRunSelectionScreen instance
        /// </summary>
        public ChipRunSelectionScreen()
        {
            InitializeComponent();
            formatting = new StringFormat();

            formatting.Alignment = StringAlignment.Near;
            formatting.LineAlignment = StringAlignment.Near;

            // Makes the list call DrawItem for every visible item instead of drawing them itself.
            chipRunList.Drawer = this;

            chipRunList.ItemClicked += new ItemClickEventHandler(chipRunList_ItemClicked);
        }

        /// <summary>
        /// e.Data is the ChipRun object that ShowScreen added to the list.
        /// </summary>
        void chipRunList_ItemClicked(object sender, ItemClickArgs e)
        {
            context["ChipRun"] = e.Data;
            context.Executor.QueueEvent(GUIEvents.ChipRunSelected);
        }
        #region IItemDraw Members

        /// <summary>
        /// Called to draw a chip run list item
        /// </summary>
        /// <param name="g">and instance of Graphics to use</param>
        /// <param name="width">the width of the item to draw</param>
        /// <param name="height">the height of the item to draw</param>
        /// <param name="data">an instance of ChipRun to draw</param>
        public void DrawItem(Graphics g, int width, int height, object data)
        {
            // Data that is not a ChipRun draws nothing, leaving its cell blank.
            ChipRun chip = data as ChipRun;

            if (chip != null)
            {

                Resources.DrawScaledGraphicalItem(GraphicalItemType.WhiteBox, 0, g, new Rectangle(0, 0, width, height));

 

                // The name starts 30 px in from the left and 15 px down, and its width is the item
                // width less 54. A 314 px item gives a 260 px text box; a missing name shows
                // "[Unnamed]".
                Resources.DrawString(this, g, string.IsNullOrEmpty(chip.Name) ? "[Unnamed]" : chip.Name,
                    chipRunList.Font,
                    Resources.Brush(Resources.BrushNames.Black), new RectangleF(30, 15, width - 54, 20), formatting);
                
                if (height >= 40 && !string.IsNullOrEmpty(chip.ChipType))
                {
                    Resources.DrawString(this, g, chip.ChipType,
                                                    chipRunList.Font,
                                                    Resources.Brush(Resources.BrushNames.Gray), new RectangleF(30, 35, width - 54, height-40), formatting);
               }
            }
        }
        #endregion
        /// <summary>
        /// Shows the Chip Run list screen
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            // Precondition: the context must hold a List<ChipRun> under this key. A missing entry
            // makes the foreach below throw.
            List<ChipRun> matchingRuns = (List<ChipRun>)context["MatchingChipRuns"];

            // Clearing first keeps repeated showings from stacking up old runs.
            chipRunList.Items.Clear();

            foreach (ChipRun match in matchingRuns)
            {
                chipRunList.Items.Add(match);
            }

            chipRunList.UpdateItems();
        }

        #region UI cb

        private void fluidButtonCancel_Click(object sender, EventArgs e)
        {
            // The selection is reset so that nothing chosen earlier reaches later steps after a
            // cancel.
            context["ChipRun"] = null;
            context.GUI.AppendEvent(GUIEvents.Cancel);
        }

        private void fluidButtonSkip_Click(object sender, EventArgs e)
        {
            context["ChipRun"] = null;
            context.GUI.AppendEvent(GUIEvents.SkipChipRunSelection);
        }
        #endregion
    }
}
