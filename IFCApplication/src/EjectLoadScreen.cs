/*
 * Shows the tray and chip controls for the instrument, with two large buttons whose captions and
 * bound events change with the screen state reported by context and with whether a plate is in. It
 * also shows a cleaning warning with a Clean button and a reboot hint. ShowScreen clears the
 * cached state, so the next UpdateScreen rebuilds the layout; after that, UpdateScreen rebuilds
 * only when the state, plate presence or user differs from the cached copies. The button handlers
 * queue the stored event strings on context.Executor. EnableActionButtons turns buttons back on
 * according to the current state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MobileUI;
using System.ComponentModel;

namespace IFCApplication
{
    /// <summary>
    /// GUI Control - Eject / load screen
    /// </summary>
    public class EjectLoadScreen : ScreenControl
    {
        private FluidButton firstButton;
        private FluidButton secondButton;
        /// <summary>
        /// Event strings queued by the two main buttons, set in UpdateScreen together with the
        /// captions; null makes the matching click do nothing.
        /// </summary>
        private string firstButtonEvent;
        private string secondButtonEvent;

        private FluidLabel labelError;
        /// <summary>
        /// Copies of context values from the last UpdateScreen call, compared on the next call to
        /// decide whether the buttons need rebuilding.
        /// </summary>
        private ScreenStates lastScreenState;
        private FluidLabel labelCleaning;
        private PictureBox pictureBoxCleaning;
        private FluidButton ButtonClean;
        private PictureBox pictureBoxEjectLoadError;
        private FluidLabel labelReboot;
        private User lastUser;
        private FluidIconButton IconButtonReboot;
        /// <summary>
        /// Flags cached by UpdateCleaningWarning; the Clean and reboot click handlers test these
        /// cached values, not context directly.
        /// </summary>
        private bool lastCleaningRequired = false;
        private bool lastPurgingRequired = false;
        bool lastSelfCalRequired = false;
        /// <summary>
        /// Null means no update has run yet, and the !HasValue test in UpdateScreen then forces a
        /// rebuild.
        /// </summary>
        private System.Nullable<bool> lastIsPlateIn = null;
        private System.ComponentModel.IContainer components;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EjectLoadScreen));
            this.pictureBoxCleaning = new System.Windows.Forms.PictureBox();
            this.pictureBoxEjectLoadError = new System.Windows.Forms.PictureBox();
            this.labelReboot = new MobileUI.FluidLabel();
            this.ButtonClean = new MobileUI.FluidButton();
            this.labelCleaning = new MobileUI.FluidLabel();
            this.secondButton = new MobileUI.FluidButton();
            this.firstButton = new MobileUI.FluidButton();
            this.labelError = new MobileUI.FluidLabel();
            this.IconButtonReboot = new MobileUI.FluidIconButton();
            this.SuspendLayout();
            // 
            // pictureBoxCleaning
            // 
            this.pictureBoxCleaning.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCleaning.Image")));
            this.pictureBoxCleaning.Location = new System.Drawing.Point(164, 247);
            this.pictureBoxCleaning.Name = "pictureBoxCleaning";
            this.pictureBoxCleaning.Size = new System.Drawing.Size(48, 48);
            // 
            // pictureBoxEjectLoadError
            // 
            this.pictureBoxEjectLoadError.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxEjectLoadError.Image")));
            this.pictureBoxEjectLoadError.Location = new System.Drawing.Point(6, 315);
            this.pictureBoxEjectLoadError.Name = "pictureBoxEjectLoadError";
            this.pictureBoxEjectLoadError.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxEjectLoadError.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // labelReboot
            // 
            this.labelReboot.BackColor = System.Drawing.Color.White;
            this.labelReboot.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelReboot.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelReboot.IsError = false;
            this.labelReboot.IsRemind = true;
            this.labelReboot.Location = new System.Drawing.Point(91, 281);
            this.labelReboot.Name = "labelReboot";
            this.labelReboot.Size = new System.Drawing.Size(471, 23);
            this.labelReboot.TabIndex = 4;
            this.labelReboot.Text = "IFC Controller reboot recommended for routine system test";
            this.labelReboot.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // ButtonClean
            // 
            this.ButtonClean.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.ButtonClean.Location = new System.Drawing.Point(500, 227);
            this.ButtonClean.Name = "ButtonClean";
            this.ButtonClean.Size = new System.Drawing.Size(138, 88);
            this.ButtonClean.TabIndex = 0;
            this.ButtonClean.Text = "Clean";
            this.ButtonClean.Click += new System.EventHandler(this.ButtonClean_Click);
            // 
            // labelCleaning
            // 
            this.labelCleaning.BackColor = System.Drawing.Color.White;
            this.labelCleaning.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelCleaning.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelCleaning.IsError = true;
            this.labelCleaning.IsRemind = false;
            this.labelCleaning.Location = new System.Drawing.Point(218, 247);
            this.labelCleaning.Name = "labelCleaning";
            this.labelCleaning.Size = new System.Drawing.Size(258, 48);
            this.labelCleaning.TabIndex = 1;
            this.labelCleaning.Text = "Interface Plate and System Cleaning required";
            this.labelCleaning.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // secondButton
            // 
            this.secondButton.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
            this.secondButton.Location = new System.Drawing.Point(145, 124);
            this.secondButton.Name = "secondButton";
            this.secondButton.Size = new System.Drawing.Size(350, 110);
            this.secondButton.TabIndex = 0;
            this.secondButton.Text = "?";
            this.secondButton.Click += new System.EventHandler(this.secondButton_Click);
            // 
            // firstButton
            // 
            this.firstButton.Font = new System.Drawing.Font("Arial", 28F, System.Drawing.FontStyle.Bold);
            this.firstButton.Location = new System.Drawing.Point(145, 2);
            this.firstButton.Name = "firstButton";
            this.firstButton.Size = new System.Drawing.Size(350, 110);
            this.firstButton.TabIndex = 0;
            this.firstButton.Text = "?";
            this.firstButton.Click += new System.EventHandler(this.firstButton_Click);
            // 
            // labelError
            // 
            this.labelError.BackColor = System.Drawing.Color.White;
            this.labelError.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.labelError.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelError.IsError = true;
            this.labelError.IsRemind = false;
            this.labelError.Location = new System.Drawing.Point(44, 319);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(593, 28);
            this.labelError.TabIndex = 1;
            this.labelError.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // IconButtonReboot
            // 
            this.IconButtonReboot.Location = new System.Drawing.Point(44, 265);
            this.IconButtonReboot.Name = "IconButtonReboot";
            this.IconButtonReboot.Size = new System.Drawing.Size(48, 48);
            this.IconButtonReboot.TabIndex = 7;
            this.IconButtonReboot.Text = "INFO";
            this.IconButtonReboot.Click += new System.EventHandler(this.IconButtonReboot_Click);
            // 
            // EjectLoadScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.IconButtonReboot);
            this.Controls.Add(this.labelReboot);
            this.Controls.Add(this.ButtonClean);
            this.Controls.Add(this.pictureBoxEjectLoadError);
            this.Controls.Add(this.pictureBoxCleaning);
            this.Controls.Add(this.labelCleaning);
            this.Controls.Add(this.secondButton);
            this.Controls.Add(this.firstButton);
            this.Controls.Add(this.labelError);
            this.Name = "EjectLoadScreen";
            this.Size = new System.Drawing.Size(640, 347);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public EjectLoadScreen()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Forces the first UpdateScreen after a show to refresh the warning even when all three
        /// context flags equal their cached values, for example all false, which matches the field
        /// defaults.
        /// </summary>
        private bool firstCleaningCheck = true;

        /// <summary>
        /// Code to execute when the screen is shown
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            context.CancelFullCleaning();
            firstCleaningCheck = true;
            // Resetting these caches makes the change test in the next UpdateScreen true, so the
            // buttons are rebuilt on every show.
            lastScreenState = ScreenStates.None;
            lastIsPlateIn = null;
        }

        /// <summary>
        /// Caches the three flags and picks one of four label texts from the cleaning and purging
        /// combination. The reboot hint can only appear when neither cleaning nor purging is
        /// needed.
        /// </summary>
        private void UpdateCleaningWarning()
        {
            lastCleaningRequired = context.InterfacePlateCleaningRequired;
            lastPurgingRequired = context.SystemPurgeRequired;
            lastSelfCalRequired = context.SelfCalRequired;
            // Hidden first, so only the no-cleaning branch below can show the reboot hint.
            labelReboot.Visible = IconButtonReboot.Visible = false;
            if (!lastCleaningRequired && !lastPurgingRequired)
            {
                labelCleaning.Text = "";
                // Chained assignment: the label and icon are visible, and the icon is enabled,
                // exactly when self-calibration is required.
                labelReboot.Visible = IconButtonReboot.Visible = IconButtonReboot.Enabled = lastSelfCalRequired;
            }
            else if (lastCleaningRequired && !lastPurgingRequired)
            {
                labelCleaning.Text = "Interface Plate Cleaning Required";
            }
            else if (!lastCleaningRequired && lastPurgingRequired )
            {
                labelCleaning.Text = "System Cleaning Required";
            }
            else
            {
                labelCleaning.Text = "Interface Plate and System Cleaning Required";
            }

            // Example: cleaning true and purging false gives "Interface Plate Cleaning Required",
            // with the label, picture and Clean button shown and enabled, and the reboot hint
            // hidden.
            labelCleaning.Visible = pictureBoxCleaning.Visible = ButtonClean.Visible = ButtonClean.Enabled = (lastCleaningRequired || lastPurgingRequired);
        }

        /// <summary>
        /// Code to execute whe the screen is updated
        /// </summary>
        public override void UpdateScreen()
        {
            // Update the NOT ready error
            if (lastCleaningRequired != context.InterfacePlateCleaningRequired
                || lastPurgingRequired != context.SystemPurgeRequired
                || lastSelfCalRequired != context.SelfCalRequired
                || firstCleaningCheck)
            {
                // Runs on any change in the three flags or on the first pass after a show, then
                // clears the first-pass flag.
                UpdateCleaningWarning();
                firstCleaningCheck = false;
            }

            // Check if the screen has to be updated
            bool isPlateIn = context.IsPlateIn;
            // Rebuilds when the screen state changes, when the plate presence is unknown or
            // changes, or when the user differs by reference or by Type.
            if (lastScreenState != context.ScreenState ||
                !lastIsPlateIn.HasValue || lastIsPlateIn.Value != isPlateIn ||
                lastUser != context.CurrentUser ||
                    (lastUser != null && context.CurrentUser != null && lastUser.Type != context.CurrentUser.Type))
            {
                // Layout is suspended while several controls change and resumed once at the end.
                this.SuspendLayout();

                ScreenStates state = context.ScreenState;
                switch (state)
                {
                    // Ejected: only the second button is shown. It loads the chip if a plate is
                    // in, otherwise it closes the tray.
                    case ScreenStates.Ejected:
                        labelError.Text = "";
                        pictureBoxEjectLoadError.Visible = false;

                        firstButton.Visible = false;
                        firstButtonEvent = null;

                        secondButton.Visible = true;
                        secondButton.Enabled = true;

                        if (isPlateIn)
                        {
                            secondButton.Text = "LOAD CHIP";
                            secondButtonEvent = IFCEvents.Load;
                        }
                        else
                        {
                            secondButton.Text = "CLOSE TRAY";
                            secondButtonEvent = IFCEvents.Close;
                        }
                        break;

                    // Closed with a plate: EJECT and LOAD CHIP. Without a plate: a single EJECT,
                    // in the second button's position.
                    case ScreenStates.Closed:
                        labelError.Text = "";
                        pictureBoxEjectLoadError.Visible = false;

                        if (isPlateIn)
                        {
                            firstButton.Enabled = true;
                            firstButton.Visible = true;
                            firstButton.Text = "EJECT";

                            secondButton.Enabled = true;
                            secondButton.Visible = true;
                            secondButton.Text = "LOAD CHIP";


                            firstButtonEvent = IFCEvents.Eject;
                            secondButtonEvent = IFCEvents.Load;
                        }
                        else
                        {
                            firstButton.Enabled = false;
                            firstButton.Visible = false;

                            secondButton.Enabled = true;
                            secondButton.Visible = true;
                            secondButton.Text = "EJECT";


                            firstButtonEvent = null;
                            secondButtonEvent = IFCEvents.Eject;
                        }
                        break;

                    // The eject and close error cases differ only in the error text; both offer
                    // EJECT and CLOSE TRAY.
                    case ScreenStates.EjectError:
                        labelError.Text = "Error while ejecting";
                        pictureBoxEjectLoadError.Visible = true;

                        firstButton.Visible = true;
                        firstButton.Enabled = true;
                        firstButton.Text = "EJECT";

                        secondButton.Text = "CLOSE TRAY";
                        secondButton.Visible = true;
                        secondButton.Enabled = true;

                        firstButtonEvent = IFCEvents.Eject;
                        secondButtonEvent = IFCEvents.Close;
                        break;

                    case ScreenStates.CloseError:
                        labelError.Text = "Error while closing";
                        pictureBoxEjectLoadError.Visible = true;

                        firstButton.Visible = true;
                        firstButton.Enabled = true;
                        firstButton.Text = "EJECT";

                        secondButton.Text = "CLOSE TRAY";
                        secondButton.Visible = true;
                        secondButton.Enabled = true;

                        firstButtonEvent = IFCEvents.Eject;
                        secondButtonEvent = IFCEvents.Close;
                        break;

                    case ScreenStates.LoadError:
                        // Shows LastError unless it is null or contains "exception" in any letter
                        // case; otherwise shows the generic message.
                        labelError.Text = context.LastError != null && context.LastError.ToLower().IndexOf("exception") < 0 ? context.LastError : "Error while loading";
                        pictureBoxEjectLoadError.Visible = true;

                        // A case-sensitive test for "supported" in LastError. When it is found,
                        // only EJECT is offered; otherwise LOAD CHIP is also shown, enabled only
                        // while a plate is in.
                        if (context.LastError == null || context.LastError.IndexOf("supported") < 0)
                        {
                            firstButton.Visible = true;
                            firstButton.Enabled = true;
                            firstButton.Text = "EJECT";

                            secondButton.Text = "LOAD CHIP";
                            secondButton.Visible = true;
                            secondButton.Enabled = isPlateIn;

                            firstButtonEvent = IFCEvents.Eject;
                            secondButtonEvent = IFCEvents.Load;
                        }
                        else
                        {
                            firstButton.Visible = false;

                            secondButton.Text = "EJECT";
                            secondButton.Visible = true;
                            secondButton.Enabled = true;

                            firstButtonEvent = null;
                            secondButtonEvent = IFCEvents.Eject;
                        }
                        break;

                    // Any other state, including Loaded and None, clears both events so clicks do
                    // nothing; button visibility and captions stay as they were.
                    default:
                        firstButtonEvent = secondButtonEvent = null;
                        break;
                }

                this.ResumeLayout();
            }

            // The caches are updated on every call, whether or not a rebuild happened.
            lastUser = context.CurrentUser;
            lastScreenState = context.ScreenState;
            lastIsPlateIn = isPlateIn;
        }

        public override void EnableActionButtons()
        {
            // Lower utility buttons
            firstButton.Enabled = true;
            // Unlike UpdateScreen, this refreshes the warning only on a real flag change; there is
            // no first-pass check here.
            if (lastCleaningRequired != context.InterfacePlateCleaningRequired
                || lastPurgingRequired != context.SystemPurgeRequired
                || lastSelfCalRequired != context.SelfCalRequired)
            {
                UpdateCleaningWarning();
            }
            // Enabled even when the button is hidden; ButtonClean_Click still checks the cached
            // flags before acting.
            ButtonClean.Enabled = true;

            // Action buttons
            switch (context.ScreenState)
            {
                case ScreenStates.Ejected:
                    firstButton.Enabled = true;
                    secondButton.Enabled = true;
                    break;

                case ScreenStates.Closed:
                    secondButton.Enabled = true;
                    break;

                case ScreenStates.EjectError:
                    secondButton.Enabled = true;
                    break;

                case ScreenStates.CloseError:
                    secondButton.Enabled = true;
                    break;

                case ScreenStates.LoadError:
                    // Matches UpdateScreen, where LOAD CHIP after a load error is usable only with
                    // a plate in.
                    secondButton.Enabled = context.IsPlateIn;
                    break;

                case ScreenStates.Loaded:
                    break;
            }
        }

        /// <summary>
        /// Process the click event of the first button
        /// </summary>
        private void firstButton_Click(object sender, EventArgs e)
        {
            // Ignored while context is busy or when the current state bound no event.
            if (firstButtonEvent != null && !context.IsBusy)
            {
                context.Executor.QueueEvent(firstButtonEvent);
            }
        }

        /// <summary>
        /// Process the click event of the second button
        /// </summary>
        private void secondButton_Click(object sender, EventArgs e)
        {
            if (secondButtonEvent != null && !context.IsBusy)
            {
                context.Executor.QueueEvent(secondButtonEvent);
            }
        }

        /// <summary>
        /// Process the click event of the user button
        /// </summary>
        private void userButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Users);
        }

        /// <summary>
        /// Process the click event of the tool button
        /// </summary>
        private void toolButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Tools);
        }

        private void ButtonClean_Click(object sender, EventArgs e)
        {
            // The cached flags gate the wizard, so a click after cleaning stops being required
            // does nothing until the next refresh.
            if (lastCleaningRequired || lastPurgingRequired)
            {
                context.Executor.QueueEvent(GUIEvents.StartCleaningWizard);
            }
        }

        private void IconButtonReboot_Click(object sender, EventArgs e)
        {
            // Shows the info only while the cached self-calibration flag is set, which is when the
            // reboot hint is visible.
            if (lastSelfCalRequired)
            {
                context.Executor.QueueEvent(GUIEvents.DisplayInfo);
            }
        }
    }
}
