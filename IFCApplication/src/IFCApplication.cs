/*
 * Two touchscreen pages of the instrument UI that share state through the AppContext indexer.
 * SynchronizationStepScreen works through the list of script copy steps stored under
 * "SynchronizationSteps", always handling the head step. It either asks the user or copies at
 * once, then removes that step and queues a GUI event for the next step or for completion. The
 * "DoNotAskOverwrite" entry carries the user's choice from one step to the next. MasterModePage is
 * the base for pages hosted in the RootForm's master overlay. SelectChipCountPage, one such page,
 * keeps the chosen count in "ChipCount" and on NEXT sends lock requests to present slaves in
 * numeric-name order before appending an Acknowledge event.
 */
namespace IFCApplication {
    using System;
    using System.Windows.Forms;
    using System.Threading;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Collections.Generic;
    using MobileUI;
    using StateMachine;
    using ScriptEngine;
    using AutomationInterface;


    public class SynchronizationStepScreen : HalfScreenControl {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private MobileUI.FluidButton abortButton;
        private MobileUI.FluidButton copyButton;
        private MobileUI.FluidButton skipButton;
        private MobileUI.FluidRadioButton doNotAskRadioButton;
        private MobileUI.FluidRadioButton fluidRadioButton1;
        private MobileUI.FluidLabel labelCopyMessage;
        private MobileUI.FluidLabel labelOverwriteWarning;
        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidLabel fluidLabel3;
        private MobileUI.FluidLabel labelName;
        private MobileUI.FluidLabel labelDescription;
        private MobileUI.FluidLabel labelModified;

        /// <summary>
        /// The step being shown, always taken from the head of steps. The queued copy delegate
        /// reads this field when it runs, not when it is queued.
        /// </summary>
        private ScriptSyncStep currentSyncStep;
        /// <summary>
        /// Reloaded from the context on each switch and each button press. GotoNextStep removes
        /// entries from this list.
        /// </summary>
        private List<ScriptSyncStep> steps;

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the fixed 640x405 layout: CANCEL, SKIP and YES as 200x100 buttons along the
        /// bottom row, name, description and date labels above them, and the overwrite warning with
        /// its 48x48 icon.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizationStepScreen));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.abortButton = new MobileUI.FluidButton();
            this.copyButton = new MobileUI.FluidButton();
            this.skipButton = new MobileUI.FluidButton();
            this.doNotAskRadioButton = new MobileUI.FluidRadioButton();
            this.fluidRadioButton1 = new MobileUI.FluidRadioButton();
            this.labelCopyMessage = new MobileUI.FluidLabel();
            this.labelOverwriteWarning = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.labelName = new MobileUI.FluidLabel();
            this.labelDescription = new MobileUI.FluidLabel();
            this.labelModified = new MobileUI.FluidLabel();
            this.SuspendLayout();
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 185);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.abortButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.abortButton.Location = new System.Drawing.Point(3, 302);
            this.abortButton.Name = "abortButton";
            this.abortButton.Size = new System.Drawing.Size(200, 100);
            this.abortButton.TabIndex = 11;
            this.abortButton.Text = "CANCEL";
            this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
            this.copyButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.copyButton.Location = new System.Drawing.Point(437, 302);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(200, 100);
            this.copyButton.TabIndex = 10;
            this.copyButton.Text = "YES";
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            this.skipButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.skipButton.Location = new System.Drawing.Point(218, 302);
            this.skipButton.Name = "skipButton";
            this.skipButton.Size = new System.Drawing.Size(200, 100);
            this.skipButton.TabIndex = 9;
            this.skipButton.Text = "SKIP";
            this.skipButton.Click += new System.EventHandler(this.skipButton_Click);
            this.doNotAskRadioButton.BackColor = System.Drawing.Color.White;
            this.doNotAskRadioButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.doNotAskRadioButton.IsChecked = false;
            this.doNotAskRadioButton.Location = new System.Drawing.Point(65, 236);
            this.doNotAskRadioButton.Name = "doNotAskRadioButton";
            this.doNotAskRadioButton.Size = new System.Drawing.Size(252, 45);
            this.doNotAskRadioButton.TabIndex = 21;
            this.doNotAskRadioButton.Text = "Do not ask again";
            this.fluidRadioButton1.BackColor = System.Drawing.Color.White;
            this.fluidRadioButton1.IsChecked = false;
            this.fluidRadioButton1.Location = new System.Drawing.Point(65, 169);
            this.fluidRadioButton1.Name = "fluidRadioButton1";
            this.fluidRadioButton1.Size = new System.Drawing.Size(252, 31);
            this.fluidRadioButton1.TabIndex = 21;
            this.fluidRadioButton1.Text = "fluidRadioButton1";
            this.labelCopyMessage.BackColor = System.Drawing.Color.White;
            this.labelCopyMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.labelCopyMessage.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelCopyMessage.Location = new System.Drawing.Point(3, 3);
            this.labelCopyMessage.Name = "labelCopyMessage";
            this.labelCopyMessage.Size = new System.Drawing.Size(634, 56);
            this.labelCopyMessage.TabIndex = 30;
            this.labelCopyMessage.Text = "Do you want to copy this script from the USB key?";
            this.labelCopyMessage.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.labelOverwriteWarning.BackColor = System.Drawing.Color.White;
            this.labelOverwriteWarning.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.labelOverwriteWarning.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelOverwriteWarning.Location = new System.Drawing.Point(57, 185);
            this.labelOverwriteWarning.Name = "labelOverwriteWarning";
            this.labelOverwriteWarning.Size = new System.Drawing.Size(580, 48);
            this.labelOverwriteWarning.TabIndex = 31;
            this.labelOverwriteWarning.Text = "It will overwrite the existing script on the local drive last modified on the";
            this.labelOverwriteWarning.VerticalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.Location = new System.Drawing.Point(0, 62);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(121, 33);
            this.fluidLabel1.TabIndex = 32;
            this.fluidLabel1.Text = "Script Name:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.Location = new System.Drawing.Point(0, 101);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(121, 33);
            this.fluidLabel2.TabIndex = 33;
            this.fluidLabel2.Text = "Description:";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.Location = new System.Drawing.Point(0, 140);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(121, 33);
            this.fluidLabel3.TabIndex = 34;
            this.fluidLabel3.Text = "Last Modified:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.labelName.BackColor = System.Drawing.Color.White;
            this.labelName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelName.Location = new System.Drawing.Point(131, 62);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(506, 33);
            this.labelName.TabIndex = 35;
            this.labelName.Text = "name";
            this.labelName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.labelDescription.BackColor = System.Drawing.Color.White;
            this.labelDescription.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelDescription.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelDescription.Location = new System.Drawing.Point(131, 101);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(506, 33);
            this.labelDescription.TabIndex = 36;
            this.labelDescription.Text = "description";
            this.labelDescription.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.labelModified.BackColor = System.Drawing.Color.White;
            this.labelModified.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelModified.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelModified.Location = new System.Drawing.Point(131, 140);
            this.labelModified.Name = "labelModified";
            this.labelModified.Size = new System.Drawing.Size(510, 33);
            this.labelModified.TabIndex = 37;
            this.labelModified.Text = "date";
            this.labelModified.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelModified);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.fluidLabel3);
            this.Controls.Add(this.fluidLabel2);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.labelOverwriteWarning);
            this.Controls.Add(this.labelCopyMessage);
            this.Controls.Add(this.doNotAskRadioButton);
            this.Controls.Add(this.abortButton);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.skipButton);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SynchronizationStepScreen";
            this.Size = new System.Drawing.Size(640, 405);
            this.ResumeLayout(false);
        }

        public SynchronizationStepScreen() {
            InitializeComponent();
        }

        /// <summary>
        /// Each step is shown as its own screen visit: steps[0] is always the current step, and
        /// GotoNextStep removes it and queues an event that brings this screen back for the next
        /// one.
        /// </summary>
        public override void UpdateScreen( bool isSwitching ) {
            base.UpdateScreen( isSwitching );

            // Steps are loaded only when the screen is switched to; a refresh without switching
            // leaves the labels as they are.
            if( isSwitching ) {
                // If the list is missing or empty, nothing on the screen is changed.
                steps = (List<ScriptSyncStep>)context["SynchronizationSteps"];
                if( steps != null && steps.Count > 0 ) {
                    currentSyncStep = steps[0];
                    // The name, description and date shown come from the source side of the copy:
                    // the local script when copying to the USB key, otherwise the script on the
                    // key.
                    labelName.Text = ( currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive ? currentSyncStep.LocalScript.Name : currentSyncStep.ExternalScript.Name );
                    string description = ( currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive ? currentSyncStep.LocalScript.Description : currentSyncStep.ExternalScript.Description );
                    labelDescription.Text = ( String.IsNullOrEmpty(description) ? "[No Description]" : description);
                    labelModified.Text = ( currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive ? currentSyncStep.LocalScriptDateTime.ToString() : currentSyncStep.ExternalScriptDateTime.ToString());

                    // Ask has been set to true and DoNotAsk has not been turned on
                    if( currentSyncStep.Ask && !(bool)( context["DoNotAskOverwrite"] ) ) {
                        // The condition above unboxes DoNotAskOverwrite, so that entry must
                        // already hold a bool when the first step is shown; a null entry would
                        // throw here.
                        skipButton.Visible = true;
                        copyButton.Visible = true;

                        // The radio button is cleared on every prompt, so ticking it once does not
                        // stay visibly checked; the stored flag is what carries the choice
                        // forward.
                        doNotAskRadioButton.IsChecked = false;
                        doNotAskRadioButton.Visible = true;

                        if( currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive ) {
                            labelCopyMessage.Text = "Do you want to copy this script to the USB key?";
                        } else {
                            labelCopyMessage.Text = "Do you want to add this script from the USB key?";
                        }

                        // Show a message if this step will overwrite
                        if(currentSyncStep.WillOverwrite) { 
                            pictureBox1.Visible = true;
                            labelOverwriteWarning.Visible = true;
                            // The warning's date comes from the destination side, the opposite of
                            // the labels above. When copying to the key, it shows the key's date.
                            if(currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive) {
                                labelOverwriteWarning.Text = "This will overwrite the existing script on the USB key last modified on the " + currentSyncStep.ExternalScriptDateTime.ToString();
                            } else {
                                labelOverwriteWarning.Text = "This will overwrite the existing script on the local machine last modified on the " + currentSyncStep.LocalScriptDateTime.ToString();
                            }
                        } else {
                            pictureBox1.Visible = false;
                            labelOverwriteWarning.Visible = false;
                        }
                    } else { // Ask is false or DoNotAsk is on, go to the next step.
                        if( currentSyncStep.Direction == SynchronizationDirection.ToThumbDrive ) {
                            labelCopyMessage.Text = "Copying to USB Key...";
                        } else {
                            labelCopyMessage.Text = "Adding from USB Key...";
                        }

                        // With every choice control hidden, the user can only wait for the queued
                        // copy or cancel, so the step cannot also be run by hand.
                        skipButton.Visible = false;
                        copyButton.Visible = false;
                        pictureBox1.Visible = false;
                        doNotAskRadioButton.Visible = false;
                        labelOverwriteWarning.Visible = false;
                        // The copy runs as a queued GUI command instead of inline, so the
                        // "Copying..." message is shown before the work starts.
                        context.GUI.AppendCommand( new DelegateCommand( "Sync script", delegate() {
                            try {
                                ExecuteStep( currentSyncStep );
                            }
                            catch( Exception ) {
                                // The failed step stays at the head of the list because
                                // GotoNextStep is not reached; only the ScriptIOError event is
                                // queued.
                                context.Executor.QueueEvent( GUIEvents.ScriptIOError );
                                return;
                            }

                            GotoNextStep();
                        } ), new TriggerEvent() );
                    }
                }
            }
        }

        /// <summary>
        /// Cancel leaves the remaining steps and the DoNotAskOverwrite entry in the context
        /// untouched.
        /// </summary>
        private void abortButton_Click( object sender, EventArgs e ) {
            context.Executor.QueueEvent( GUIEvents.Cancel );
        }

        private void skipButton_Click( object sender, EventArgs e ) {
            // The user's choice is saved before moving on, so later steps that would ask are
            // copied without prompting.
            context["DoNotAskOverwrite"] = doNotAskRadioButton.IsChecked;
            // Reloaded so that GotoNextStep removes the head of the list currently held in the
            // context.
            steps = (List<ScriptSyncStep>)context["SynchronizationSteps"];

            GotoNextStep();
        }

        /// <summary>
        /// Copies the step at the head of the context's list rather than the currentSyncStep field.
        /// If the copy throws, it returns before GotoNextStep, so a retry would meet the same step.
        /// </summary>
        private void copyButton_Click( object sender, EventArgs e ) {
            context["DoNotAskOverwrite"] = doNotAskRadioButton.IsChecked;
            steps = (List<ScriptSyncStep>)context["SynchronizationSteps"];
            // The Count check keeps an empty list from throwing; GotoNextStep then reports
            // synchronization complete.
            if( steps.Count > 0 ) {
                currentSyncStep = steps[0];
                try {
                    ExecuteStep( currentSyncStep );
                }
                catch( Exception ) {
                    context.Executor.QueueEvent( GUIEvents.ScriptIOError );
                    return;
                }
            }

            GotoNextStep();
        }

        /// <summary>
        /// Only the source script is passed in; any overwrite of the destination happens inside the
        /// ScriptManager copy.
        /// </summary>
        private void ExecuteStep( ScriptSyncStep step ) {
            // Any direction other than ToThumbDrive, including BothWays, copies from the key,
            // matching the labels chosen in UpdateScreen.
            if( step.Direction == SynchronizationDirection.ToThumbDrive ) {
                context.ScriptManager.CopyScriptOnThumbdrive( step.LocalScript );
            } else {
                context.ScriptManager.CopyScriptFromThumbdrive( step.ExternalScript );

            }
        }

        /// <summary>
        /// Advances the step sequence for both the prompted buttons and the automatic copy. This is
        /// the only place steps are removed.
        /// </summary>
        private void GotoNextStep() {
            // Removing the head step is what advances the sequence; the Count check keeps an empty
            // list from throwing.
            if( steps.Count > 0 ) {
                steps.RemoveAt( 0 );
            }

            // The InfoMessage is set only when every step has been handled, whether it was copied
            // or skipped.
            if( steps.Count == 0 ) {
                context["InfoMessage"] = "Script Synchronization complete";
                // AllScriptSynchronized ends the sequence; the other branch queues
                // ScriptSynchronized while steps remain.
                context.Executor.QueueEvent( GUIEvents.AllScriptSynchronized );
            } else {
                // Go to the confirmation screen
                context.Executor.QueueEvent( GUIEvents.ScriptSynchronized );
            }
        }
    }


    /// <summary>
    /// Initialize must run before ShowScreen, HideScreen or UpdateScreen, since all of them read
    /// context.
    /// </summary>
    public class MasterModePage : System.Windows.Forms.UserControl, IScreen {
        protected AppContext context;

        public virtual void Initialize( AppContext context ) {
            this.context = context;
        }

        /// <summary>
        /// Adds the page to the master overlay once; the Contains check keeps repeated ShowScreen
        /// calls from adding it twice.
        /// </summary>
        public virtual void ShowScreen() {
            // The location is reset only when the page is first added, not on each call.
            if( !context.RootForm.MasterModeOverlay.Controls.Contains( this ) ) {
                context.RootForm.MasterModeOverlay.Controls.Add( this );
                this.Location = new Point( 0, 0 );
            }
        }

        /// <summary>
        /// The page object is only detached from the overlay, not disposed, so a later ShowScreen
        /// can add it again.
        /// </summary>
        public virtual void HideScreen() {
            if( context.RootForm.MasterModeOverlay.Controls.Contains( this ) ) {
                context.RootForm.MasterModeOverlay.Controls.Remove( this );
            }
        }

        /// <summary>
        /// The isSwitching flag is dropped here. SelectChipCountPage overrides this overload and
        /// calls back into it, which ends in the empty parameterless overload.
        /// </summary>
        public virtual void UpdateScreen( bool isSwitching ) {
            UpdateScreen();
        }

        public virtual void UpdateScreen() {
        }

        /// <summary>
        /// Touches only FluidButtons that are direct children of this page; buttons nested inside
        /// other containers are not affected.
        /// </summary>
        public virtual void DisableActionButtons() {
            foreach( Control c in this.Controls ) {
                if( c is FluidButton ) {
                    c.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Re-enables the same direct-child buttons that DisableActionButtons turned off.
        /// </summary>
        public virtual void EnableActionButtons() {
            foreach( Control c in this.Controls ) {
                if( c is FluidButton ) {
                    c.Enabled = true;
                }
            }
        }
    }


    public class SelectChipCountPage : MasterModePage {
        /// <summary>
        /// Recomputed on every switch to this page as present slaves plus one; it is the upper
        /// bound used by UpdateChipCount.
        /// </summary>
        private int maxChipCount;

        private System.ComponentModel.IContainer components = null;
        private MobileUI.FluidButton okButton;
        private MobileUI.FluidLabel labelChipCount;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidButton minus1Button;
        private MobileUI.FluidButton plus1Button;
        private MobileUI.FluidButton minus2Button;
        private MobileUI.FluidButton plus2Button;

        public SelectChipCountPage() {
            InitializeComponent();
        }

        public override void ShowScreen() {
            base.ShowScreen();
        }

        public override void UpdateScreen( bool isSwitching ) {
            base.UpdateScreen( isSwitching );
            // The count and its maximum are recalculated only when the page is switched to, not on
            // a plain refresh.
            if (isSwitching) {
                if( context.GroupMembership != null && ( context.GroupMembership is GroupMaster ) ) {
                    // Starts at 1 for the master's own chip and adds one per slave that is
                    // present; a non-master can only ever run 1 chip.
                    maxChipCount = 1;
                    foreach( SlaveIFC s in ( context.GroupMembership as GroupMaster ).Slaves ) {
                        if( s.IsPresent ) {
                            maxChipCount++;
                        }
                    }
                } else {
                    maxChipCount = 1;
                }

                // A count kept from an earlier visit is preserved and only re-clamped below, so it
                // drops if slaves have since disconnected.
                if( context["ChipCount"] == null ) {
                    // On a first visit a master defaults to every available chip. For example, two
                    // present slaves give a ChipCount of 3.
                    if( context.GroupMembership != null && ( context.GroupMembership is GroupMaster ) ) {
                        context["ChipCount"] = maxChipCount;
                    } else {
                        context["ChipCount"] = 1;
                    }
                }

                // An increment of 0 just re-clamps the stored count to the current maximum and
                // refreshes the label.
                UpdateChipCount( 0 );
                // Undoes the DisableActionButtons call made by okButton_Click on an earlier visit.
                EnableActionButtons();
            }
        }

        /// <summary>
        /// ChipCount must already hold an int when this runs; UpdateScreen sets it before the first
        /// call.
        /// </summary>
        private void UpdateChipCount( int increment ) {
            int newChipCount = (int)context["ChipCount"];
            // Clamps to the range 1..maxChipCount. With 3 present slaves the maximum is 4, so 3 +
            // 2 gives 4 and 1 - 2 gives 1.
            newChipCount = Math.Min( maxChipCount, Math.Max( newChipCount + increment, 1 ) );
            context["ChipCount"] = newChipCount;
            labelChipCount.Text = newChipCount.ToString();
        }

        /// <summary>
        /// Buttons are disabled first so a second press cannot send lock requests twice. A page not
        /// in master mode skips straight to the Acknowledge event.
        /// </summary>
        private void okButton_Click( object sender, EventArgs e ) {
            DisableActionButtons();
            if( context.GroupMembership != null && ( context.GroupMembership is GroupMaster ) ) {
                GroupMaster group = (GroupMaster)context.GroupMembership;

                // Lock the slaves in order

                // Create a clone of the list
                List<SlaveIFC> sortedSlaves = new List<SlaveIFC>();
                // Only present slaves are candidates, the same set that maxChipCount counted, so
                // the number of requests cannot exceed the slaves available.
                foreach( SlaveIFC s in group.Slaves ) {
                    if( s.IsPresent ) {
                        sortedSlaves.Add( s );
                    }
                }
                // Orders present slaves by the number formed from all digits in the name, so
                // "IFC10" sorts after "IFC9" rather than between "IFC1" and "IFC2". Digits are
                // joined even when separated, so "A1B2" compares as 12.
                sortedSlaves.Sort( delegate( SlaveIFC a, SlaveIFC b ) {
                    string aNum = "";
                    string bNum = "";
                    // grab the numers
                    for( int i = 0; i < a.Name.Length; i++ ) {
                        if( char.IsDigit( a.Name, i ) ) {
                            aNum += a.Name[i];
                        }
                    }
                    for( int i = 0; i < b.Name.Length; i++ ) {
                        if( char.IsDigit( b.Name, i ) ) {
                            bNum += b.Name[i];
                        }
                    }

                    if( aNum.Length > 0 && bNum.Length > 0 ) {
                        try {
                            int aVal = int.Parse( aNum );
                            int bVal = int.Parse( bNum );

                            // Both values are non-negative, so the subtraction cannot overflow.
                            // For "IFC9" against "IFC10" it gives 9 - 10 = -1, putting IFC9 first.
                            return ( aVal - bVal );
                        } catch {
                        }
                    }

                    // Reached when either name has no digits or the parsed digits do not fit in an
                    // int; those pairs fall back to a culture-sensitive string comparison of the
                    // whole names.
                    return String.Compare( a.Name, b.Name );
                } );

                // Request chipCount - 1 slaves because 1 chip is the master chip
                int numChips = (int)context["ChipCount"];
                // The master itself counts as one chip, so with ChipCount 3 only the first two
                // slaves in sorted order are sent lock requests and the rest stay unrequested.
                foreach( SlaveIFC slave in sortedSlaves ) {
                    // A ChipCount of 1 sends no lock requests at all; the master runs alone.
                    if( numChips <= 1 ) {
                        break;
                    }

                    // Want to make sure this slave can be charged after it is prepared
                    // so we set IsLocked to false.
                    slave.IsLocked = false;
                    // The lock request goes out before RequestLock is set, so the flag only marks
                    // slaves whose request has already been sent.
                    context.SendLockRequest( slave );
                    slave.RequestLock = true;

                    // Each request sent uses up one chip of the count until only the master's own
                    // chip is left.
                    numChips--;
                }
            }
            // The Acknowledge event is appended as soon as the loop ends, in master mode or not.
            context.GUI.AppendEvent( MasterGUIEvents.Acknowledge );
        }

        /// <summary>
        /// The four step buttons all rely on the clamp in UpdateChipCount. For example, with a
        /// maximum of 4 and a count of 4, +2 leaves the count at 4.
        /// </summary>
        private void plus1Button_Click( object sender, EventArgs e ) {
            UpdateChipCount( 1 );
        }

        private void plus2Button_Click( object sender, EventArgs e ) {
            UpdateChipCount( 2 );
        }

        private void minus1Button_Click( object sender, EventArgs e ) {
            UpdateChipCount( -1 );
        }

        private void minus2Button_Click( object sender, EventArgs e ) {
            UpdateChipCount( -2 );
        }

        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.okButton = new MobileUI.FluidButton();
            this.labelChipCount = new MobileUI.FluidLabel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.minus1Button = new MobileUI.FluidButton();
            this.plus1Button = new MobileUI.FluidButton();
            this.minus2Button = new MobileUI.FluidButton();
            this.plus2Button = new MobileUI.FluidButton();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.okButton.Location = new System.Drawing.Point(430, 222);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(207, 100);
            this.okButton.TabIndex = 29;
            this.okButton.Text = "NEXT >>";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // labelChipCount
            // 
            this.labelChipCount.BackColor = System.Drawing.Color.White;
            this.labelChipCount.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
            this.labelChipCount.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.labelChipCount.IsError = false;
            this.labelChipCount.Location = new System.Drawing.Point(453, 14);
            this.labelChipCount.Name = "labelChipCount";
            this.labelChipCount.Size = new System.Drawing.Size(131, 48);
            this.labelChipCount.TabIndex = 26;
            this.labelChipCount.Text = "1";
            this.labelChipCount.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(26, 14);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(417, 48);
            this.fluidLabel2.TabIndex = 27;
            this.fluidLabel2.Text = "Select number of chips to run:";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // minus1Button
            // 
            this.minus1Button.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.minus1Button.Location = new System.Drawing.Point(179, 72);
            this.minus1Button.Name = "minus1Button";
            this.minus1Button.Size = new System.Drawing.Size(140, 90);
            this.minus1Button.TabIndex = 29;
            this.minus1Button.Text = "-1";
            this.minus1Button.Click += new System.EventHandler(this.minus1Button_Click);
            // 
            // plus1Button
            // 
            this.plus1Button.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.plus1Button.Location = new System.Drawing.Point(325, 72);
            this.plus1Button.Name = "plus1Button";
            this.plus1Button.Size = new System.Drawing.Size(140, 90);
            this.plus1Button.TabIndex = 29;
            this.plus1Button.Text = "+1";
            this.plus1Button.Click += new System.EventHandler(this.plus1Button_Click);
            // 
            // minus2Button
            // 
            this.minus2Button.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.minus2Button.Location = new System.Drawing.Point(33, 72);
            this.minus2Button.Name = "minus2Button";
            this.minus2Button.Size = new System.Drawing.Size(140, 90);
            this.minus2Button.TabIndex = 29;
            this.minus2Button.Text = "-2";
            this.minus2Button.Click += new System.EventHandler(this.minus2Button_Click);
            // 
            // plus2Button
            // 
            this.plus2Button.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.plus2Button.Location = new System.Drawing.Point(471, 72);
            this.plus2Button.Name = "plus2Button";
            this.plus2Button.Size = new System.Drawing.Size(140, 90);
            this.plus2Button.TabIndex = 29;
            this.plus2Button.Text = "+2";
            this.plus2Button.Click += new System.EventHandler(this.plus2Button_Click);
            // 
            // SelectChipCountPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.plus2Button);
            this.Controls.Add(this.plus1Button);
            this.Controls.Add(this.minus2Button);
            this.Controls.Add(this.minus1Button);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.labelChipCount);
            this.Controls.Add(this.fluidLabel2);
            this.Name = "SelectChipCountPage";
            this.Size = new System.Drawing.Size(640, 325);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
