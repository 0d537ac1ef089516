/*
 * Full-screen list of the worker units stored under the context key "SlaveList", sorted by the
 * digits in their names. Each tile is painted by DrawItem with the unit's serial number, name and
 * presence. Clicking a tile stores the unit under "CurrentSlaveIFC" and queues an edit event. The
 * add button clears the discovered units, sends a discovery request and queues an add event. While
 * the screen is shown it listens for presence changes and redraws the list, and it stops listening
 * when hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileUI;
using StateMachine;
using Automation;
using System.Drawing;
using System.ComponentModel;

namespace IFCApplication
{
  public class EditSlavesListScreen : FullScreenControl, IItemDraw
  {
      private System.ComponentModel.IContainer components;
      private FluidLabel fluidLabel1;
      private FluidPagedList slaveList;
      private FluidButton fluidButtonBack;
      private FluidButton addSlavesButton;
      private FluidButton okButton;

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

      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
        this.fluidLabel1 = new MobileUI.FluidLabel();
        this.slaveList = new MobileUI.FluidPagedList();
        this.fluidButtonBack = new MobileUI.FluidButton();
        this.addSlavesButton = new MobileUI.FluidButton();
        this.okButton = new MobileUI.FluidButton();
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
        this.fluidLabel1.Text = "Select a worker to edit or remove from list, or add more workers";
        this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
        //
        // slaveList
        //
        this.slaveList.BackColor = System.Drawing.Color.FromArgb(0, 88, 164);
        this.slaveList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
        this.slaveList.GridSize = new System.Drawing.Size(2, 3);
        this.slaveList.Location = new System.Drawing.Point(0, 34);
        this.slaveList.Name = "slaveList";
        this.slaveList.Size = new System.Drawing.Size(640, 337);
        this.slaveList.Spacer = 4;
        this.slaveList.TabIndex = 6;
        // 
        // fluidButtonBack
        // 
        this.fluidButtonBack.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
        this.fluidButtonBack.Location = new System.Drawing.Point(3, 377);
        this.fluidButtonBack.Name = "fluidButtonBack";
        this.fluidButtonBack.Size = new System.Drawing.Size(172, 100);
        this.fluidButtonBack.TabIndex = 5;
        this.fluidButtonBack.Text = "BACK";
        this.fluidButtonBack.Click += new System.EventHandler(this.fluidButtonBack_Click);
        //
        // addSlavesButton
        //
        this.addSlavesButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
        this.addSlavesButton.Location = new System.Drawing.Point(202, 377);
        this.addSlavesButton.Name = "addSlavesButton";
        this.addSlavesButton.Size = new System.Drawing.Size(254, 100);
        this.addSlavesButton.TabIndex = 5;
        this.addSlavesButton.Text = "ADD MORE WORKERS";
        this.addSlavesButton.Click += new System.EventHandler(this.addSlavesButton_Click);
        // 
        // okButton
        // 
        this.okButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
        this.okButton.Location = new System.Drawing.Point(465, 377);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(172, 100);
        this.okButton.TabIndex = 5;
        this.okButton.Text = "OK";
        this.okButton.Click += new System.EventHandler(this.fluidButtonBack_Click);
        // 
        // EditSlavesListScreen
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.fluidLabel1);
        this.Controls.Add(this.slaveList);
        this.Controls.Add(this.addSlavesButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.fluidButtonBack);
        this.Name = "EditSlavesListScreen";
        this.Size = new System.Drawing.Size(640, 480);
        this.ResumeLayout(false);

      }
        #endregion

        public EditSlavesListScreen()
        {
            InitializeComponent();
            // The format is built before the list is given this screen as its drawer, because
            // DrawItem uses it for every tile.
            formatting = new StringFormat();
            formatting.Alignment = StringAlignment.Near;
            formatting.LineAlignment = StringAlignment.Center;
            slaveList.Drawer = this;
            slaveList.ItemClicked += new ItemClickEventHandler(slaveList_ItemClicked);
        }

        public override void Initialize(AppContext context)
        {
            base.Initialize(context);
        }

        private void context_SlavePresenceChanged(object sender, EventArgs e)
        {
            // Invoke runs the redraw on the thread that owns the control, whatever thread raised
            // the presence event.
            this.Invoke(new MethodInvoker(delegate()
            {
                slaveList.UpdateItems();
            }));
        }

        void slaveList_ItemClicked(object sender, ItemClickArgs args)
        {
            // args.Data is the SlaveIFC object that ShowScreen added to the list.
            context["CurrentSlaveIFC"] = args.Data;
            context.Executor.QueueEvent(GUIEvents.EditGroupSlave);
        }

        public override void ShowScreen()
        {
            base.ShowScreen();
            slaveList.Items.Clear();
            // Sort reorders the context's own list in place, so anything else reading "SlaveList"
            // sees the new order.
            List<SlaveIFC> slaveIFCs = (List<SlaveIFC>)context["SlaveList"];
            slaveIFCs.Sort(delegate(SlaveIFC a, SlaveIFC b)
            {
                string onlyNumbersA = "";
                string onlyNumbersB = "";

                // Digits are taken from anywhere in the name, so "W1a2" yields "12".
                for (int i = 0; a.Name != null && i < a.Name.Length; i++)
                {
                    if (Char.IsDigit(a.Name, i))
                        onlyNumbersA += a.Name[i];
                }

                for (int i = 0; b.Name != null && i < b.Name.Length; i++)
                {
                    if (Char.IsDigit(b.Name, i))
                        onlyNumbersB += b.Name[i];
                }

                // Compares numerically when both names contain digits: "W10" against "W9" gives 10
                // - 9 = 1, so W9 comes first. If either name lacks digits, or int.Parse throws,
                // the names are compared as strings.
                if (onlyNumbersA.Length > 0 && onlyNumbersB.Length > 0)
                {
                  try
                  {
                    int valueA = int.Parse(onlyNumbersA);
                    int valueB = int.Parse(onlyNumbersB);

                    return (valueA - valueB);
                  }
                  catch
                  {
                  }
                }

                return String.Compare(a.Name, b.Name);
            });
            foreach (SlaveIFC slave in slaveIFCs)
            {
                slaveList.Items.Add(slave);
            }
            slaveList.UpdateItems();

            // The handler is added on every show and removed on hide. Removal with a new delegate
            // works because delegates compare equal when they have the same target and method.
            context.SlavePresenceChanged += new EventHandler(context_SlavePresenceChanged);
        }

        public override void HideScreen()
        {
            base.HideScreen();
            context.SlavePresenceChanged -= new EventHandler(context_SlavePresenceChanged);
        }

        private void fluidButtonBack_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }

        private void addSlavesButton_Click(object sender, EventArgs e)
        {
            // The clear runs under a lock on the collection itself, so other code that locks the
            // same object never sees it half-cleared.
            lock (context.CurrentDiscoveredSlaves)
            {
                context.CurrentDiscoveredSlaves.Clear();
            }

            // Clearing comes before the discovery request, so only units that answer this request
            // end up in the list.
            context.SendDiscoveryRequest();
            context.Executor.QueueEvent(GUIEvents.AddGroupSlave);
        }

        StringFormat formatting;
        public void DrawItem(Graphics g, int width, int height, object data)
        {
            SlaveIFC slave = (data as SlaveIFC);
            if (slave != null)
            {
                Resources.DrawScaledGraphicalItem(GraphicalItemType.PanelDarkStrip, 0, g, new Rectangle(0, 0, width, height));
                // Text rows sit at y 15, 35 and 60, with a 30 px left margin and a width of width
                // - 54.
                Resources.DrawString(this, g, string.IsNullOrEmpty(slave.SerialNumber) ? "[No serial number]" : slave.SerialNumber, slaveList.Font, Resources.Brush(Resources.BrushNames.Black), new RectangleF(30, 15, width - 54, 20), formatting);
                bool present = slave.IsPresent;
                Resources.DrawString(this, g, string.Format("Unit {0}", string.IsNullOrEmpty(slave.Name) ? "[No name]" : slave.Name), slaveList.Font, Resources.Brush(Resources.BrushNames.LightBlue), new RectangleF(30, 35, width - 54, 20), formatting);
                // Presence is read once into present, so the status text and its colour (red when
                // absent) always agree.
                Resources.DrawString(this, g, string.Format("Status: {0}",present ? "Present" : "Not present"), slaveList.Font, Resources.Brush(present? Resources.BrushNames.LightBlue : Resources.BrushNames.Red), new RectangleF(30, 60, width - 54, 20), formatting);
            }
        }
    }
}
