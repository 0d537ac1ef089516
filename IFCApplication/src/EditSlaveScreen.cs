/*
 * Shows one worker of the group and lets the user drop it from the staged worker list. ShowScreen
 * reads the worker from the context each time the screen appears, so CurrentSlaveIFC must be set
 * first. Each button only queues an event on the executor; REMOVE also edits the shared list
 * before queuing.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileUI;
namespace IFCApplication
{
	/// <summary>
	/// Shows the worker chosen in the worker list (context["CurrentSlaveIFC"]). REMOVE takes it out
	/// of the staged list (context["SlaveList"], saved with the group mode) and raises DeleteSlave;
	/// BACK and OK go back to the list.
	/// </summary>
	public class EditSlaveScreen: FullScreenControl
	{
		private FluidLabel labelTitle;
		private FluidLabel labelSlave;
		private FluidButton backButton;
		private FluidButton removeButton;
		private FluidButton okButton;
		public EditSlaveScreen()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelTitle = new MobileUI.FluidLabel();
			this.labelSlave = new MobileUI.FluidLabel();
			this.backButton = new MobileUI.FluidButton();
			this.removeButton = new MobileUI.FluidButton();
			this.okButton = new MobileUI.FluidButton();
			this.SuspendLayout();
			this.labelTitle.BackColor = System.Drawing.Color.White;
			this.labelTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labelTitle.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelTitle.VerticalAlignment = System.Drawing.StringAlignment.Center;
			this.labelTitle.Location = new System.Drawing.Point(3, 3);
			this.labelTitle.Size = new System.Drawing.Size(634, 31);
			this.labelTitle.Text = "Worker of this group";
			this.labelSlave.BackColor = System.Drawing.Color.White;
			this.labelSlave.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.labelSlave.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelSlave.VerticalAlignment = System.Drawing.StringAlignment.Near;
			this.labelSlave.Location = new System.Drawing.Point(30, 50);
			this.labelSlave.Size = new System.Drawing.Size(580, 310);
			this.labelSlave.Text = "";
			this.backButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.backButton.Location = new System.Drawing.Point(3, 377);
			this.backButton.Size = new System.Drawing.Size(172, 100);
			this.backButton.Text = "BACK";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			this.removeButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.removeButton.Location = new System.Drawing.Point(202, 377);
			this.removeButton.Size = new System.Drawing.Size(254, 100);
			this.removeButton.Text = "REMOVE FROM GROUP";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			this.okButton.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
			this.okButton.Location = new System.Drawing.Point(465, 377);
			this.okButton.Size = new System.Drawing.Size(172, 100);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelSlave);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.okButton);
			this.Name = "EditSlaveScreen";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);
		}
		
		public override void  Initialize(AppContext context)
		{
			base.Initialize(context);
		}
		public override void  ShowScreen()
		{
			base.ShowScreen();
			// The cast and the property reads throw if no worker was stored. Empty fields show
			// placeholders: for example, an empty name gives "Unit [No name]".
			SlaveIFC slave = (SlaveIFC)context["CurrentSlaveIFC"];
			labelSlave.Text = string.Format("Unit {0}\n\nSerial number: {1}\n\nIP address: {2}\n\nStatus: {3}",
				string.IsNullOrEmpty(slave.Name) ? "[No name]" : slave.Name,
				string.IsNullOrEmpty(slave.SerialNumber) ? "[No serial number]" : slave.SerialNumber,
				string.IsNullOrEmpty(slave.IPAddress) ? "[Unknown]" : slave.IPAddress,
				slave.IsPresent ? "Present" : "Not present");
		}
		public override void  HideScreen()
		{
			base.HideScreen();
		}
		private void backButton_Click(object sender, EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Cancel);
		}
		private void removeButton_Click(object sender, EventArgs e)
		{
			((List<SlaveIFC>)context["SlaveList"]).Remove((SlaveIFC)context["CurrentSlaveIFC"]);
			// The removal comes first, so the list is already updated when DeleteSlave is handled.
			// The event is queued even when the worker wasn't in the list and Remove did nothing.
			context.Executor.QueueEvent(GUIEvents.DeleteSlave);
		}
		private void okButton_Click(object sender, EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Acknowledge);
		}
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
	}
}
