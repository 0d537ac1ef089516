/*
 * Lets the user pick newly discovered workers and add them to the shared slave list. Discovery
 * fills context.CurrentDiscoveredSlaves, and each change to it calls UpdateList. UpdateList keeps
 * one radio button per discovered serial number that is not already in context["SlaveList"], and
 * lays the buttons out in panel1. ADD WORKERS copies the checked entries into that list and queues
 * Acknowledge. TRY AGAIN empties the discovered collection and sends a fresh discovery request,
 * while BACK queues Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using MobileUI;
using StateMachine;

namespace IFCApplication
{
    /// <summary>
    /// Screen for selecting  / finding new slaves
    /// </summary>
    public class AddMoreSlavesScreen : FullScreenControl
    {
        /// <summary>
        /// One button per offered worker, each with its SlaveIFC in Tag; a button's index here sets
        /// its grid position in UpdateList.
        /// </summary>
        private List<FluidRadioButton> checkBoxes = new List<FluidRadioButton>();
        /// <summary>
        /// True only while addSlavesButton_Click runs, so that list rebuilds are skipped while the
        /// selection is being read.
        /// </summary>
        private bool isAdding;

        private IContainer components;
        private FluidLabel fluidLabel1;
        private FluidButton addSlavesButton;
        private FluidButton fluidButtonBack;
        private FluidLabel fluidLabel2;
        private Panel panel1;
        private FluidButton tryAgainButton;
        private Panel panel2;
        private Panel panel3;

        /// <summary>
        /// Makes a new instance of AddMoreSlavesScreen
        /// </summary>
        public AddMoreSlavesScreen()
        {
            InitializeComponent();    

        }

        /// <summary>
        /// initializes the screen
        /// </summary>
        /// <param name="context">AppContext to use for all calls</param>
        public override void Initialize(AppContext context)
        {
            base.Initialize(context);
            // The handler can fire whenever discovery changes the collection; UpdateList marshals
            // itself through BeginInvoke, so it does not depend on which thread raises the event.
            context.CurrentDiscoveredSlaves.CollectionChanged += new EventHandler<CollectionChangedEventArgs<SlaveIFC>>(CurrentDiscoveredSlaves_CollectionChanged);
        }

        /// <summary>
        /// Ignores changes during an add, because UpdateList would otherwise rebuild the buttons
        /// being read.
        /// </summary>
        void CurrentDiscoveredSlaves_CollectionChanged(object sender, CollectionChangedEventArgs<SlaveIFC> e)
        {
            if (!isAdding)
            {
                UpdateList();
            }
        }
        /// <summary>
        /// shows the screen
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            // Rebuilding from empty on each showing drops buttons and check marks left from an
            // earlier visit.
            checkBoxes.Clear();
            panel1.Controls.Clear();
            UpdateList();
        }

        /// <summary>
        /// Updates the list of discovered slaves
        /// </summary>
        public void UpdateList()
        {
            // Before its first showing the screen has no window (ShowScreen builds the list). The
            // UDP thread raises CollectionChanged holding the collection's lock, so it must not wait
            // for this control's thread (which takes that lock too): BeginInvoke queues the body,
            // which works on a copy of the collection taken under its lock.
            if (!IsHandleCreated)
                return;
            this.BeginInvoke(new MethodInvoker(() =>
                {
                    // A hidden screen skips the rebuild; ShowScreen rebuilds it from scratch when
                    // it is shown again.
                    if (!Visible || isAdding)
                        return;

                    List<SlaveIFC> discoveredSlaves;
                    lock (context.CurrentDiscoveredSlaves)
                        discoveredSlaves = new List<SlaveIFC>(context.CurrentDiscoveredSlaves);

                    //first remove items no longer discovered
                    List<FluidRadioButton> toRemove = new List<FluidRadioButton>();

                    // A button survives only if its serial number is still discovered and is not
                    // yet in SlaveList, which is why a match in the second loop resets doesContain
                    // to false.
                    foreach (FluidRadioButton button in checkBoxes)
                    {
                        bool doesContain = false;

                        //check against all the actual discovered slaves

                        foreach (SlaveIFC discovered in discoveredSlaves)
                        {
                            // The cast cannot yield null for these buttons, because Tag is only
                            // ever set to a SlaveIFC below.
                            if (discovered.SerialNumber == (button.Tag as SlaveIFC).SerialNumber)
                            {
                                doesContain = true;
                                break;
                            }
                        }
                        //check against all the slaves that we already have
                        if (context["SlaveList"] != null)
                        {
                            foreach (SlaveIFC already in (List<SlaveIFC>)context["SlaveList"])
                            {
                                if (already.SerialNumber == (button.Tag as SlaveIFC).SerialNumber)
                                {
                                    doesContain = false;
                                    break;
                                }
                            }
                        }

                        //if it no longer exists ...remove it if not added

                        if (!doesContain)
                        {
                            // Buttons are collected in toRemove and dropped from checkBoxes after
                            // the loop, because removing from a List while iterating it with
                            // foreach throws InvalidOperationException.
                            toRemove.Add(button);
                            panel1.Controls.Remove(button);
                        }
                    }

                    //actually remove them from the main list

                    foreach (FluidRadioButton button in toRemove)
                        checkBoxes.Remove(button);

                    // add in new ones

                    foreach (SlaveIFC sInfo in discoveredSlaves)
                    {
                        //check if the current list contains this one

                        bool hasItem = false;
                        // Serial numbers are the identity here, so a rediscovered worker with an
                        // existing button gets no second one.
                        foreach (FluidRadioButton checkBox in checkBoxes)
                        {
                            if (sInfo.SerialNumber == (checkBox.Tag as SlaveIFC).SerialNumber)
                            {
                                hasItem = true;
                                break;
                            }
                        }

                        //check against all the slaves that we already have
                        if (context["SlaveList"] != null)
                        {
                            foreach (SlaveIFC already in (List<SlaveIFC>)context["SlaveList"])
                            {
                                //check if the two serial numbers match
                                if (already.SerialNumber == sInfo.SerialNumber)
                                {
                                    hasItem = true;
                                    break;
                                }
                            }
                        }

                        // add if it doesn't exist currently


                        if (!hasItem)
                        {

                            FluidRadioButton checkbox = new FluidRadioButton();
                            checkbox.Tag = sInfo;
                            // Label text is the serial number and the name, for example "1234 -
                            // Line A".
                            checkbox.Text = string.Format("{0} - {1}", sInfo.SerialNumber, sInfo.Name);
                            // Sizing to a third of the width and a quarter of the height fits a
                            // grid of three columns and four rows.
                            checkbox.Width = panel1.Width / 3;
                            checkbox.Height = panel1.Height / 4;
                            checkBoxes.Add(checkbox);
                            panel1.Controls.Add(checkbox);
                        }
                    }

                    // go through and reposition

                    for (int i = 0; i < checkBoxes.Count; i++)
                    {
                        FluidRadioButton checkbox = checkBoxes[i]; ;
                        // The fill runs down each column first. At the designer size of 634x234,
                        // each button is 211x58, so index 5 lands in column 1 and row 1 at (211,
                        // 58).
                        checkbox.Location = new Point((i / 4) * checkbox.Width, (i % 4) * checkbox.Height);
                    }

                }));
        }

        #region UI

       
        private void addSlavesButton_Click(object sender, EventArgs e)
        {
            isAdding = true;

            // Adds go straight into the list object held in the context, so later screens see them
            // without a copy being stored back.
            List<SlaveIFC> slaveList = context["SlaveList"] as List<SlaveIFC>;

            //add all the selected slaves

            foreach (FluidRadioButton checkbox in checkBoxes)
            {
                if (checkbox.IsChecked)
                {
                    SlaveIFC toAdd = (SlaveIFC)checkbox.Tag;

                    //make sure it isn't already in the list
                    if (slaveList.Find(s => s.SerialNumber == toAdd.SerialNumber)==null)
                    {
                        slaveList.Add(toAdd);
                    }
                }
            }

            //continue

            context.Executor.QueueEvent(GUIEvents.Acknowledge);
            // The flag is cleared only after Acknowledge is queued; the state machine may act on
            // that event later.
            isAdding = false;
        }

        private void fluidButtonBack_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        private void tryAgainButton_Click(object sender, EventArgs e)
        {
          
            //clear the old list
            checkBoxes.Clear();
            // Clears the buttons first, so entries from the previous discovery do not stay on
            // screen.
            panel1.Controls.Clear();

            //start a re-discovery attempt


            lock (context.CurrentDiscoveredSlaves)
            {
                // Takes the same lock that UpdateList uses for its copy, so the clear does not
                // overlap a snapshot.
                context.CurrentDiscoveredSlaves.Clear();
            }

            // Runs before the request is sent, so the screen is empty until fresh replies fill the
            // collection.
            UpdateList();

            context.SendDiscoveryRequest();
            
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// generated code for component - Do not modify
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMoreSlavesScreen));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.addSlavesButton = new MobileUI.FluidButton();
            this.tryAgainButton = new MobileUI.FluidButton();
            this.fluidButtonBack = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(3, 38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 234);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.SteelBlue;
            this.panel2.Location = new System.Drawing.Point(0, 31);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(640, 3);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.SteelBlue;
            this.panel3.Location = new System.Drawing.Point(0, 273);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(640, 3);
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(3, 278);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(634, 93);
            this.fluidLabel2.TabIndex = 10;
            this.fluidLabel2.Text = resources.GetString("fluidLabel2.Text");
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Near;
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
            this.fluidLabel1.TabIndex = 10;
            this.fluidLabel1.Text = "Select workers you want to add and click 'Add Workers'";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // addSlavesButton
            // 
            this.addSlavesButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.addSlavesButton.Location = new System.Drawing.Point(383, 377);
            this.addSlavesButton.Name = "addSlavesButton";
            this.addSlavesButton.Size = new System.Drawing.Size(254, 100);
            this.addSlavesButton.TabIndex = 9;
            this.addSlavesButton.Text = "ADD WORKERS";
            this.addSlavesButton.Click += new System.EventHandler(this.addSlavesButton_Click);
            // 
            // tryAgainButton
            // 
            this.tryAgainButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.tryAgainButton.Location = new System.Drawing.Point(181, 377);
            this.tryAgainButton.Name = "tryAgainButton";
            this.tryAgainButton.Size = new System.Drawing.Size(196, 100);
            this.tryAgainButton.TabIndex = 8;
            this.tryAgainButton.Text = "TRY AGAIN";
            this.tryAgainButton.Click += new System.EventHandler(this.tryAgainButton_Click);
            // 
            // fluidButtonBack
            // 
            this.fluidButtonBack.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidButtonBack.Location = new System.Drawing.Point(3, 377);
            this.fluidButtonBack.Name = "fluidButtonBack";
            this.fluidButtonBack.Size = new System.Drawing.Size(172, 100);
            this.fluidButtonBack.TabIndex = 8;
            this.fluidButtonBack.Text = "BACK";
            this.fluidButtonBack.Click += new System.EventHandler(this.fluidButtonBack_Click);
            // 
            // AddMoreSlavesScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.fluidLabel2);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.addSlavesButton);
            this.Controls.Add(this.tryAgainButton);
            this.Controls.Add(this.fluidButtonBack);
            this.Name = "AddMoreSlavesScreen";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }
    }


}
