/*
 * Lets the user choose whether this instrument runs independently, as a group master or as a group
 * worker, and saves that choice into context.GroupMembership. Switching in reads
 * context["GroupMode"] and, through InternalUpdate, creates staged master and worker members that
 * carry this instrument's serial number. A radio click writes the new mode back to
 * context["GroupMode"] and redraws the screen. The edit button copies the master's worker list
 * into context["SlaveList"] and raises EditGroupSlave. Save builds the membership from the staged
 * keys, persists it through context.IFC, clears the keys and raises SaveGroupMode, while cancel
 * drops only the staged list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MobileUI;

namespace IFCApplication
{
	/// <summary>
	/// Screen for choosing single, master or slave group mode. Edits are staged in context keys
	/// "SlaveMember", "MasterMember" and "SlaveList" and only applied to context.GroupMembership on
	/// save.
	/// </summary>
	public class GroupModeConfigurationScreen : FullScreenControl
	{
		private System.ComponentModel.IContainer components;

		private MobileUI.FluidButton saveButton;
		private MobileUI.FluidButton backButton;
		private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidRadioButton radioButtonMaster;
        private MobileUI.FluidRadioButton radioButtonSingle;
        private MobileUI.FluidRadioButton radioButtonSlave;
        private MobileUI.FluidLabel slavesLabel;
        private MobileUI.FluidButton editSlavesButton;
        private MobileUI.FluidLabel slaveList;
        /// <summary>
        /// All three radio buttons share this group, so checking one unchecks the others and
        /// group.Value follows the checked button's Value.
        /// </summary>
        private MobileUI.FluidRadioGroup group = new MobileUI.FluidRadioGroup();

		/// <summary>
		/// The designer leaves each radio button's Group and Value null, so they must be wired
		/// after InitializeComponent.
		/// </summary>
		public GroupModeConfigurationScreen()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Values must match the GroupMode stored in context["GroupMode"], since InternalUpdate
            // sets group.Value from it.
            radioButtonMaster.Value = GroupMode.Master;
            radioButtonSingle.Value = GroupMode.Single;
            radioButtonSlave.Value = GroupMode.Slave;

            group.Buttons.Add(radioButtonMaster);
            group.Buttons.Add(radioButtonSlave);
            group.Buttons.Add(radioButtonSingle);

            radioButtonMaster.Group = group;
            radioButtonSingle.Group = group;
            radioButtonSlave.Group = group;
		}

        public override void UpdateScreen(bool isSwitching)
        {
            base.UpdateScreen(isSwitching);

            // Only rebuild on switching in, so staged edits are not reset by a plain redraw.
            if (isSwitching)
            {
                InternalUpdate();
            }
        }

        private void InternalUpdate()
        {
            // Throws if context["GroupMode"] is null or not a GroupMode; the caller must set it
            // before this screen is shown.
            GroupMode actualGroupMode = (GroupMode)context["GroupMode"];

            group.Value = actualGroupMode;

            // Create staging members once per edit session, each carrying this instrument's serial
            // number; save clears them so the next visit starts fresh.
            if (context["SlaveMember"] == null)
            {
                SlaveIFC slave = new SlaveIFC();

                slave.Name = "";
                slave.SerialNumber = context.SoftwareConfiguration.SerialNumber;
                slave.Master = null;

                context["SlaveMember"] = slave;
            }

            if (context["MasterMember"] == null)
            {
                MasterIFC master = new MasterIFC();

                // A master keeps a blank name until it is edited elsewhere.
                master.Name = "";
                master.SerialNumber = context.SoftwareConfiguration.SerialNumber;

                context["MasterMember"] = master;
            }

            // Worker mode hides the worker list, its label and the edit button.
            if (actualGroupMode == GroupMode.Slave)
            {
                SlaveIFC slave = (SlaveIFC)context["SlaveMember"];

                slaveList.Visible = false;
                editSlavesButton.Visible = slavesLabel.Visible = false;

            }
            else if (actualGroupMode == GroupMode.Master)
            {
                // The cast requires MasterMember to be a GroupMaster, and any other type throws
                // InvalidCastException here; an empty slave list leaves the label text empty.
                GroupMaster master = (GroupMaster)context["MasterMember"];
                StringBuilder builder = new StringBuilder();
                List<SlaveIFC> slaves;

                // A pending list from the worker editor takes priority over the saved master's
                // slaves, so unsaved edits stay visible. Example text: "A: 101, B: 102".
                if (context["SlaveList"] != null)
                {
                    slaves = (List<SlaveIFC>)context["SlaveList"];
                }
                else
                {
                    slaves = master.Slaves;
                }

                foreach (SlaveIFC slave in slaves)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(", ");
                    }

                    builder.Append(slave.Name);
                    builder.Append(": ");
                    builder.Append(slave.SerialNumber);
                }

                slaveList.Text = builder.ToString();

                slaveList.Visible = true;
                editSlavesButton.Visible = slavesLabel.Visible = true;
            }
            else
            {
                // Independent mode, or any other value, hides all worker controls.
                slavesLabel.Visible = false;
                slaveList.Visible = false;
                editSlavesButton.Visible = false;
            }
        }

        /// <summary>
        /// Master copies the staged list into the master's Slaves only when the editor was opened;
        /// otherwise the existing slaves are kept.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // The mode is read from the radio buttons, not from context["GroupMode"]. If none is
            // checked, GroupMembership stays unchanged, but the save and the key clearing still
            // run.
            if (radioButtonMaster.IsChecked)
            {
                context.GroupMembership = (GroupMaster)context["MasterMember"];
                // Clear followed by AddRange replaces the master's slaves in place. The staged
                // entries are held in a separate List, so clearing first does not empty the source
                // being copied.
                if (context["SlaveList"] != null)
                {
                    (context.GroupMembership as GroupMaster).Slaves.Clear();
                    (context.GroupMembership as GroupMaster).Slaves.AddRange((List<SlaveIFC>)context["SlaveList"]);
                }
            }
            else if (radioButtonSingle.IsChecked)
            {
                context.GroupMembership = null;
            }
            else if (radioButtonSlave.IsChecked)
            {
                context.GroupMembership = (SlaveIFC) context["SlaveMember"];
                // When context["SlaveMemberMaster"] holds no value, the worker's Master is reset
                // to null so an earlier master is not carried over.
                if (context["SlaveMemberMaster"] != null)
                {
                    (context.GroupMembership as SlaveIFC).Master = (GroupMaster) context["SlaveMemberMaster"];
                }
                else
                {
                    (context.GroupMembership as SlaveIFC).Master = null;
                }
            }

            // Staging keys are cleared only after saving, so a failed save leaves them in place.
            context.IFC.SaveGroupMembershipConfiguration();
            context["SlaveList"] = null;
            context["MasterMember"] = null;
            context["SlaveMember"] = null;

            // The event is appended after the keys are cleared, so whatever handles SaveGroupMode
            // sees no staged state.
            context.GUI.AppendEvent(GUIEvents.SaveGroupMode);
        }

        /// <summary>
        /// Drops staged worker edits; staged members stay and are reused on the next visit.
        /// </summary>
        private void backButton_Click(object sender, System.EventArgs e)
        {
            context["SlaveList"] = null;
            context.GUI.AppendEvent(GUIEvents.Cancel);
        }

        /// <summary>
        /// Shared click handler for all three radio buttons: it records the checked mode and
        /// refreshes which worker controls are shown.
        /// </summary>
        private void radioButtonSlave_Click(object sender, System.EventArgs e)
        {
            // The mode comes from IsChecked rather than from sender, and InternalUpdate then reads
            // it back from context["GroupMode"].
            if (radioButtonMaster.IsChecked)
            {
                context["GroupMode"] = GroupMode.Master;
            }
            else if (radioButtonSingle.IsChecked)
            {
                context["GroupMode"] = GroupMode.Single;
            }
            else if (radioButtonSlave.IsChecked)
            {
                context["GroupMode"] = GroupMode.Slave;
            }

            InternalUpdate();
        }

        private void editSlavesButton_Click(object sender, System.EventArgs e)
        {
            // Copy the master's slaves into a new list so the editor changes the copy, not the
            // saved membership, until save.
            if (context["SlaveList"] == null)
            {
                List<SlaveIFC> slaves = new List<SlaveIFC>();

                slaves.AddRange((context["MasterMember"] as GroupMaster).Slaves);

                context["SlaveList"] = slaves;
            }

            // Raised whether or not a new list was made; an existing staged list is reused, so
            // earlier unsaved edits carry on.
            context.GUI.AppendEvent(GUIEvents.EditGroupSlave);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
                if (components != null)
                    components.Dispose();
			}

			base.Dispose(disposing );
		}

		/// <summary>
		/// Stacks the independent, worker and master radio buttons at the top, puts the worker
		/// label and list below left with the edit button to the right, and places Cancel and Save
		/// along the bottom. All three radio buttons share radioButtonSlave_Click.
		/// </summary>
		private void InitializeComponent()
		{
            this.editSlavesButton = new MobileUI.FluidButton();
            this.saveButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.slaveList = new MobileUI.FluidLabel();
            this.slavesLabel = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.radioButtonSlave = new MobileUI.FluidRadioButton();
            this.radioButtonMaster = new MobileUI.FluidRadioButton();
            this.radioButtonSingle = new MobileUI.FluidRadioButton();
            this.SuspendLayout();
            // 
            // editSlavesButton
            // 
            this.editSlavesButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.editSlavesButton.Location = new System.Drawing.Point(395, 163);
            this.editSlavesButton.Name = "editSlavesButton";
            this.editSlavesButton.Size = new System.Drawing.Size(242, 90);
            this.editSlavesButton.TabIndex = 21;
            this.editSlavesButton.Text = "EDIT WORKERS";
            this.editSlavesButton.Click += new System.EventHandler(this.editSlavesButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(467, 389);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(170, 90);
            this.saveButton.TabIndex = 21;
            this.saveButton.Text = "SAVE";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(4, 389);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 90);
            this.backButton.TabIndex = 20;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // slaveList
            // 
            this.slaveList.BackColor = System.Drawing.Color.White;
            this.slaveList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular);
            this.slaveList.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.slaveList.IsError = false;
            this.slaveList.Location = new System.Drawing.Point(24, 190);
            this.slaveList.Name = "slaveList";
            this.slaveList.Size = new System.Drawing.Size(365, 193);
            this.slaveList.TabIndex = 19;
            this.slaveList.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // slavesLabel
            // 
            this.slavesLabel.BackColor = System.Drawing.Color.White;
            this.slavesLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.slavesLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.slavesLabel.IsError = false;
            this.slavesLabel.Location = new System.Drawing.Point(24, 160);
            this.slavesLabel.Name = "slavesLabel";
            this.slavesLabel.Size = new System.Drawing.Size(107, 26);
            this.slavesLabel.TabIndex = 19;
            this.slavesLabel.Text = "Worker List:";
            this.slavesLabel.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(13, 2);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(333, 27);
            this.fluidLabel1.TabIndex = 19;
            this.fluidLabel1.Text = "Group Mode Settings";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // radioButtonSlave
            // 
            this.radioButtonSlave.BackColor = System.Drawing.Color.White;
            this.radioButtonSlave.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonSlave.Group = null;
            this.radioButtonSlave.IsChecked = false;
            this.radioButtonSlave.Location = new System.Drawing.Point(24, 75);
            this.radioButtonSlave.Name = "radioButtonSlave";
            this.radioButtonSlave.Size = new System.Drawing.Size(322, 40);
            this.radioButtonSlave.TabIndex = 18;
            this.radioButtonSlave.Text = "This instrument is a group worker";
            this.radioButtonSlave.Value = null;
            this.radioButtonSlave.Click += new System.EventHandler(this.radioButtonSlave_Click);
            // 
            // radioButtonMaster
            // 
            this.radioButtonMaster.BackColor = System.Drawing.Color.White;
            this.radioButtonMaster.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonMaster.Group = null;
            this.radioButtonMaster.IsChecked = false;
            this.radioButtonMaster.Location = new System.Drawing.Point(24, 115);
            this.radioButtonMaster.Name = "radioButtonMaster";
            this.radioButtonMaster.Size = new System.Drawing.Size(423, 40);
            this.radioButtonMaster.TabIndex = 18;
            this.radioButtonMaster.Text = "This instrument is the group master";
            this.radioButtonMaster.Value = null;
            this.radioButtonMaster.Click += new System.EventHandler(this.radioButtonSlave_Click);
            // 
            // radioButtonSingle
            // 
            this.radioButtonSingle.BackColor = System.Drawing.Color.White;
            this.radioButtonSingle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonSingle.Group = null;
            this.radioButtonSingle.IsChecked = false;
            this.radioButtonSingle.Location = new System.Drawing.Point(24, 35);
            this.radioButtonSingle.Name = "radioButtonSingle";
            this.radioButtonSingle.Size = new System.Drawing.Size(550, 40);
            this.radioButtonSingle.TabIndex = 17;
            this.radioButtonSingle.Text = "This instrument is independent";
            this.radioButtonSingle.Value = null;
            this.radioButtonSingle.Click += new System.EventHandler(this.radioButtonSlave_Click);
            // 
            // GroupModeConfigurationScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.editSlavesButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.slaveList);
            this.Controls.Add(this.slavesLabel);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.radioButtonSlave);
            this.Controls.Add(this.radioButtonMaster);
            this.Controls.Add(this.radioButtonSingle);
            this.Name = "GroupModeConfigurationScreen";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

		}
    }
}
