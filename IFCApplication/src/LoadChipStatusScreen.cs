/*
 * Shows the chip status read from RFID and offers Eject, New Wash and Continue. UpdateScreen shows
 * either the read error in the info label or a stack of ChipStatusControl rows in its place. On
 * the non-error path it also stores IsExpired and moreWash in fields. EnableActionButtons relies
 * on those fields, so it needs UpdateScreen to have run for the current chip to see current
 * values. Every button queues an event on the executor. New Wash also sets the chip's NewWash flag
 * first.
 */
namespace IFCApplication
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using IFCInterface;
    using MobileUI;
    using Logger;
    using Automation;
    using StateMachine;


    public class LoadChipStatusScreen : ScreenControl
    {
        #region Private Data Members
        private System.ComponentModel.IContainer components;
        private FluidButton fluidButtonEject;
        private FluidButton fluidButtonNewWash;
        private FluidButton fluidButtonContinue;
        private FluidLabel fluidLabel1; 
        private FluidLabel fluidLabelInfo;

        private ChipLifeDefinition chipDef;
        private bool IsExpired;
        private int moreWash;
        #endregion

        #region Ctor, Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {

          this.fluidButtonEject = new MobileUI.FluidButton();
          this.fluidButtonNewWash = new MobileUI.FluidButton();
          this.fluidButtonContinue = new MobileUI.FluidButton();
          this.fluidLabel1 = new MobileUI.FluidLabel();
          this.fluidLabelInfo = new MobileUI.FluidLabel();
          this.SuspendLayout();
          // 
          // fluidButtonEject
          // 
          this.fluidButtonEject.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
          this.fluidButtonEject.Location = new System.Drawing.Point(3, 234);
          this.fluidButtonEject.Name = "fluidButtonEject";
          this.fluidButtonEject.Size = new System.Drawing.Size(200, 89);
          this.fluidButtonEject.TabIndex = 0;
          this.fluidButtonEject.Text = "EJECT";
          this.fluidButtonEject.Click += new System.EventHandler(this.fluidButtonEject_Click);
          // 
          // fluidButtonNewWash
          // 
          this.fluidButtonNewWash.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
          this.fluidButtonNewWash.Location = new System.Drawing.Point(234, 234);
          this.fluidButtonNewWash.Name = "fluidButtonNewWash";
          this.fluidButtonNewWash.Size = new System.Drawing.Size(200, 89);
          this.fluidButtonNewWash.TabIndex = 1;
          this.fluidButtonNewWash.Text = "NEW WASH";
          this.fluidButtonNewWash.Click += new System.EventHandler(this.fluidButtonNewWash_Click);
          // 
          // fluidButtonContinue
          // 
          this.fluidButtonContinue.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
          this.fluidButtonContinue.Location = new System.Drawing.Point(440, 234);
          this.fluidButtonContinue.Name = "fluidButtonContinue";
          this.fluidButtonContinue.Size = new System.Drawing.Size(200, 89);
          this.fluidButtonContinue.TabIndex = 2;
          this.fluidButtonContinue.Text = "CONTINUE";
          this.fluidButtonContinue.Click += new System.EventHandler(this.fluidButtonContinue_Click);
          // 
          // fluidLabel1
          // 
          this.fluidLabel1.BackColor = System.Drawing.Color.White;
          this.fluidLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
          this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
          this.fluidLabel1.IsError = false;
          this.fluidLabel1.Location = new System.Drawing.Point(12, 3);
          this.fluidLabel1.Name = "fluidLabel1";
          this.fluidLabel1.Size = new System.Drawing.Size(246, 30);
          this.fluidLabel1.TabIndex = 3;
          this.fluidLabel1.Text = "Chip Information";
          this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
          // 
          // fluidLabelInfo
          // 
          this.fluidLabelInfo.BackColor = System.Drawing.Color.White;
          this.fluidLabelInfo.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
          this.fluidLabelInfo.HorizontalAlignment = System.Drawing.StringAlignment.Near;
          this.fluidLabelInfo.IsError = false;
          this.fluidLabelInfo.Location = new System.Drawing.Point(12, 29);
          this.fluidLabelInfo.Name = "fluidLabelInfo";
          this.fluidLabelInfo.Size = new System.Drawing.Size(613, 208);
          this.fluidLabelInfo.TabIndex = 4;
          this.fluidLabelInfo.Text = "fluidLabel2";
          this.fluidLabelInfo.VerticalAlignment = System.Drawing.StringAlignment.Near;
          // 
          // LoadChipStatusScreen
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.BackColor = System.Drawing.Color.White;
          this.Controls.Add(this.fluidLabelInfo);
          this.Controls.Add(this.fluidLabel1);
          this.Controls.Add(this.fluidButtonContinue);
          this.Controls.Add(this.fluidButtonNewWash);
          this.Controls.Add(this.fluidButtonEject);
          this.Name = "LoadChipStatusScreen";
          this.Size = new System.Drawing.Size(640, 320);
          this.ResumeLayout(false);

        }
        public LoadChipStatusScreen()
        {
            InitializeComponent();
        }
        #endregion

        public override void ShowScreen()
        {
          base.ShowScreen();
          chipDef = context.SoftwareConfiguration.GetChipLifeDefinition("Default");
        }
        /// <summary>
        /// Rows stack down from the info label's top edge. For example, with the label's top at 29
        /// and a row height of 30, row 2 is placed at 29 + 2 * 30 = 89.
        /// </summary>
        private void AddChipStatusControl(ChipStatusControl ctrl, int num)
        {
          int x = fluidLabelInfo.Top;
          ctrl.Top = x + num * ctrl.Height;
          this.Controls.Add(ctrl);
        }
        public override void UpdateScreen()
        {
          // On a read error the label itself is shown as an error, and LastError is appended after
          // the fixed text when present.
          if (context.CurrentChipStatus.ReadError)
          {
            fluidLabelInfo.IsError = true;
            fluidLabelInfo.Visible = true;
            fluidLabelInfo.Text = "Error in reading chip status from RFID:\r\n";
            if (context.CurrentChipStatus.LastError != null)
            {
              fluidLabelInfo.Text += context.CurrentChipStatus.LastError;
            }
            
          }
          else
          {

            // The DateTime constructor throws when the stored year, month or day is out of range.
            DateTime te = new DateTime(context.CurrentChipStatus.ExpireYear,
                                      context.CurrentChipStatus.ExpireMonth,
                                      context.CurrentChipStatus.ExpireDate);
          
          
            // Old rows are collected first and removed afterwards, because removing from Controls
            // while enumerating it would break the enumeration.
            List<Control> oldStatusControls = new List<Control>();
            foreach (Control c in this.Controls)
            {
              if (c is ChipStatusControl)
              {
                oldStatusControls.Add(c);
              }
            }
            foreach (Control c in oldStatusControls)
            {
              this.Controls.Remove(c);
            }
          
          
            int statusLine = 0;
            // The label is hidden so the rows can occupy its area instead.
            fluidLabelInfo.Visible = false; 

            ChipStatusControl csc;

            csc = new ChipStatusControl("Serials:", context.CurrentChipStatus.Serials, false);
            AddChipStatusControl(csc, statusLine++);

            // The result is stored in a field as well, so that EnableActionButtons can read it.
            IsExpired = IsChipExpired();
            csc = new ChipStatusControl("Expire Date:", te.ToString("MMMM  d,  yyyy"), IsExpired);
            AddChipStatusControl(csc, statusLine++);

            csc = new ChipStatusControl("Primed:", context.CurrentChipStatus.IsPrimed ? "Yes" : "No", false);
            AddChipStatusControl(csc, statusLine++);

            csc = new ChipStatusControl("Loaded:", context.CurrentChipStatus.IsLoaded ? "Yes" : "No", false);
            AddChipStatusControl(csc, statusLine++);

            csc = new ChipStatusControl("Last wash step completed:",
                context.CurrentChipStatus.CurrentStage.Name == null ? "" : context.CurrentChipStatus.CurrentStage.Name, false);
            AddChipStatusControl(csc, statusLine++);

            csc = new ChipStatusControl("Has been washed for:",
                context.CurrentChipStatus.CurrentWash.ToString(), false);
            AddChipStatusControl(csc, statusLine++);

            // Arguments are evaluated left to right, so moreWash is assigned before the flag
            // argument reads it. For example, max 5 and current 5 give 0, and the row is flagged.
            csc = new ChipStatusControl(
                "More wash allowed:",
                (moreWash = context.CurrentChipStatus.MaxWashAllowed - context.CurrentChipStatus.CurrentWash).ToString(),
                moreWash == 0 ? true : false
                );
            AddChipStatusControl(csc, statusLine++);

          }
        }

        private bool IsChipExpired()
        {
          // Only the date part counts, since DateTime.Today has no time of day. An expiry equal to
          // today is not expired; only strictly earlier dates are.
          DateTime te = new DateTime(context.CurrentChipStatus.ExpireYear,
                                    context.CurrentChipStatus.ExpireMonth,
                                    context.CurrentChipStatus.ExpireDate);
          if (te.CompareTo(DateTime.Today) >= 0)
          {
            return false;
          }

          return true;
        }

        /// <summary>
        /// All three buttons are made visible first, then the rules below hide some of them, so
        /// buttons hidden for a previous chip can come back.
        /// </summary>
        public override void EnableActionButtons()
        {
            base.EnableActionButtons();
                fluidButtonNewWash.Visible = true;
                fluidButtonContinue.Visible = true;
                fluidButtonEject.Visible = true;

                // Only Eject remains when no washes are left, the read failed, or the chip has
                // expired. The same holds when validation is on and an unprimed chip's serials
                // differ from the scanned barcode. String.Compare returns 0 only for equal
                // strings.
                if (moreWash <= 0 || context.CurrentChipStatus.ReadError || IsExpired ||
                    (0 != String.Compare(context.CurrentChipStatus.Serials, context.CurrentBarcode) &&
                    !context.CurrentChipStatus.IsPrimed && context.SoftwareConfiguration.ValidateRFIDSerials))
                {
                  fluidButtonContinue.Visible = false;
                  fluidButtonNewWash.Visible = false;
                  return;
                }
                
                if (context.CurrentChipStatus.CurrentWash == context.CurrentChipStatus.MaxWashAllowed)
                {
                  // Continue is hidden here only when the chip is both at its final wash stage and
                  // loaded.
                  if (context.CurrentChipStatus.CurrentStage.Order == context.CurrentChipStatus.TotalChipWashStages &&
                      context.CurrentChipStatus.IsLoaded)
                    fluidButtonContinue.Visible = false;

                  fluidButtonNewWash.Visible = false;
                }
                // An unprimed chip may still continue, but it cannot start a new wash.
                if (!context.CurrentChipStatus.IsPrimed)
                {
                  fluidButtonNewWash.Visible = false;
                }
        }

        private void fluidButtonEject_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(IFCEvents.Eject);
        }

        private void fluidButtonNewWash_Click(object sender, EventArgs e)
        {
            // The flag is set before Acknowledge is queued, so it is already in place when that
            // event is taken from the queue.
            context.CurrentChipStatus.NewWash = true;
            context.Executor.QueueEvent(GUIEvents.Acknowledge);
        }

        private void fluidButtonContinue_Click(object sender, EventArgs e)
        {
          context.Executor.QueueEvent(GUIEvents.Acknowledge);
        }
    }
}
