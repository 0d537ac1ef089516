/*
 * This is the 640x480 borderless main window of the controller. It lays out a header, a main
 * panel, a footer and its buttons. It builds one AppContext around the form and panelMain,
 * registers one IScreen per Screens value in two dictionaries (main screens and master-overlay
 * pages), and initializes each against that context. Worker threads start once the form is shown
 * and drive the display through the public methods, which marshal onto the UI thread with
 * DoInvoke. Button clicks and keyboard results are not acted on here; they are only queued to the
 * executor as GUIEvents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MobileUI;
using System.Runtime.InteropServices;


namespace IFCApplication
{
    public class RootForm : Form
    {
        #region Win32 API functions

        [DllImport("coredll.dll")]
        private static extern int SystemParametersInfo(
            int uiAction,
            int uiParam, 
            out int pvParam, 
            int fWinIni);

        [DllImport("coredll.dll")]
        private static extern int AddFontResource(string path);

        /// <summary>
        /// Pointer overload used by ActiveFontSmoothing and DeactiveFontSmoothing, which pass
        /// IntPtr.Zero and carry the on/off value in uiParam instead.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int SystemParametersInfo(
            int uiAction,
            int uiParam,
            System.IntPtr pvParam,
            int fWinIni);

        /// <summary>
        /// SaveRegistry passes a raw key handle and treats a zero return as success.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        private static extern uint RegFlushKey(uint hKey);

        // Flags to set/read the font smoothing state
        private const int SPI_GETFONTSMOOTHING = 0x004A;
        private const int SPI_SETFONTSMOOTHING = 0x004B;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Stays null unless something assigns it, which is why Dispose checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private HeaderControl headerControl;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox footer;
        private FluidIconButton userButton;
        private FluidIconButton toolButton;
        private FluidLabel labelBarcode;
        private FluidLabel labelUserName;
        private System.Windows.Forms.PictureBox pictureBoxTopazIcon;
        private FluidIconButton modeButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stacks the header (y 0 to 75), panelMain (y 75 to 422) and the footer (y 420 to
        /// 480). The three 88x76 buttons sit at y 404, so they overlap the top of the footer image.
        /// Controls added earlier sit in front, so the icon and labels added first draw over the
        /// footer and panel, and headerControl, added last, is at the back.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RootForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.panelMain = new System.Windows.Forms.Panel();
            this.footer = new System.Windows.Forms.PictureBox();
            this.toolButton = new FluidIconButton();
            this.userButton = new FluidIconButton();
            this.headerControl = new HeaderControl();
            this.labelBarcode = new FluidLabel();
            this.labelUserName = new FluidLabel();
            this.pictureBoxTopazIcon = new System.Windows.Forms.PictureBox();
            this.modeButton = new FluidIconButton();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Location = new System.Drawing.Point(0, 75);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(640, 347);
            // 
            // footer
            // 
            this.footer.Image = ((System.Drawing.Image)(resources.GetObject("footer.Image")));
            this.footer.Location = new System.Drawing.Point(0, 420);
            this.footer.Name = "footer";
            this.footer.Size = new System.Drawing.Size(640, 60);
            // 
            // toolButton
            // 
            this.toolButton.Location = new System.Drawing.Point(437, 404);
            this.toolButton.Name = "toolButton";
            this.toolButton.Size = new System.Drawing.Size(88, 76);
            this.toolButton.TabIndex = 10;
            this.toolButton.Text = "TOOLS";
            this.toolButton.Click += new System.EventHandler(this.toolButton_Click);
            // 
            // userButton
            // 
            this.userButton.Location = new System.Drawing.Point(549, 404);
            this.userButton.Name = "userButton";
            this.userButton.Size = new System.Drawing.Size(88, 76);
            this.userButton.TabIndex = 5;
            this.userButton.Text = "LOGIN";
            this.userButton.Click += new System.EventHandler(this.userButton_Click);
            // 
            // headerControl
            // 
            this.headerControl.BackColor = System.Drawing.Color.White;
            this.headerControl.IsBusy = false;
            this.headerControl.IsPlateIn = true;
            this.headerControl.Location = new System.Drawing.Point(0, 0);
            this.headerControl.Name = "headerControl";
            this.headerControl.Size = new System.Drawing.Size(640, 75);
            this.headerControl.TabIndex = 0;
            // 
            // labelBarcode
            // 
            this.labelBarcode.BackColor = System.Drawing.Color.White;
            this.labelBarcode.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.labelBarcode.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.labelBarcode.IsError = false;
            this.labelBarcode.Location = new System.Drawing.Point(443, 47);
            this.labelBarcode.Name = "labelBarcode";
            this.labelBarcode.Size = new System.Drawing.Size(71, 14);
            this.labelBarcode.TabIndex = 15;
            this.labelBarcode.Text = "No barcode";
            this.labelBarcode.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelUserName
            // 
            this.labelUserName.BackColor = System.Drawing.Color.White;
            this.labelUserName.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.labelUserName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelUserName.IsError = false;
            this.labelUserName.Location = new System.Drawing.Point(75, 438);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(197, 23);
            this.labelUserName.TabIndex = 16;
            this.labelUserName.Text = "No user logged in";
            this.labelUserName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBoxTopazIcon
            // 
            this.pictureBoxTopazIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxTopazIcon.Image")));
            this.pictureBoxTopazIcon.Location = new System.Drawing.Point(5, 424);
            this.pictureBoxTopazIcon.Name = "pictureBoxTopazIcon";
            this.pictureBoxTopazIcon.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxTopazIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTopazIcon.Visible = false;
            // 
            // modeButton
            // 
            this.modeButton.Location = new System.Drawing.Point(325, 404);
            this.modeButton.Name = "modeButton";
            this.modeButton.Size = new System.Drawing.Size(88, 76);
            this.modeButton.TabIndex = 10;
            this.modeButton.Text = "EXIT";
            this.modeButton.Visible = false;
            this.modeButton.Click += new System.EventHandler(this.modeButton_Click);
            // 
            // RootForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBoxTopazIcon);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.labelBarcode);
            this.Controls.Add(this.modeButton);
            this.Controls.Add(this.toolButton);
            this.Controls.Add(this.userButton);
            this.Controls.Add(this.footer);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.headerControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RootForm";
            this.Text = "IFC Controller";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private SlaveModeScreen slaveModeOverlay;
        private MasterModeScreen masterModeOverlay;
        /// <summary>
        /// Key of the visible main screen; currentIScreen holds the instance looked up for it, and
        /// the two always change together in InternalSwitchScreen.
        /// </summary>
        private Screens currentScreen;
        /// <summary>
        /// Same pairing for the page shown inside the master overlay, kept separate so the main
        /// screen and the master page can change independently.
        /// </summary>
        private Screens currentMasterScreen;
        private IScreen currentIScreen;
        private IScreen currentMasterIScreen;
        private AppContext context;
        private FluidKeyboard keyboard;

        public MasterModeScreen MasterModeOverlay
        {
            get { return masterModeOverlay; }
        }

        #region constructor/destructor stuff
        /// <summary>
        /// Each Screens value may be added once per dictionary, since Dictionary.Add throws on a
        /// duplicate key. Switching to a value that was never registered throws
        /// KeyNotFoundException at the lookup in InternalSwitchScreen or
        /// InternalSwitchMasterScreen.
        /// </summary>
        Dictionary<Screens, IScreen> screenControls = new Dictionary<Screens, IScreen>();
        Dictionary<Screens, IScreen> masterScreenControls = new Dictionary<Screens, IScreen>();

        public RootForm()
        {
            // Runs before InitializeComponent, so font smoothing is already off when the first
            // control is created.
            this.DeactiveFontSmoothing();

            InitializeComponent();
            // Must follow InitializeComponent because the context is handed panelMain, which
            // exists only after layout has run.
            context = new AppContext(this, panelMain);
            // The executor is attached before any screen's Initialize runs, so every screen sees a
            // context that already has its Executor.
            context.Executor = new IFCExecutor(context);

            screenControls.Add(Screens.Boot, new BootScreen());
            screenControls.Add(Screens.BootEjected, new BootEjectedScreen());
            screenControls.Add(Screens.NeedBootEject, new NeedBootEjectScreen());
            screenControls.Add(Screens.EjectLoad, new EjectLoadScreen());
            screenControls.Add(Screens.LoadChipStatus, new LoadChipStatusScreen());
            screenControls.Add(Screens.ExperimentSelection, new ExperimentSelectionScreen());
            screenControls.Add(Screens.RunScriptConfirm, new RunScriptConfirmScreen());
            screenControls.Add(Screens.GenericError, new GenericErrorScreen());
            screenControls.Add(Screens.MajorError, new MajorGenericErrorScreen());
            screenControls.Add(Screens.GenericConfirm, new GenericConfirmScreen());
            // ScriptError gets its own GenericErrorScreen instance, distinct from the one under
            // GenericError, so each keeps separate state.
            screenControls.Add(Screens.ScriptError, new GenericErrorScreen());
            screenControls.Add(Screens.GenericInfo, new GenericInfoScreen());
            screenControls.Add(Screens.ExperimentRunning, new RunningScreen());
            screenControls.Add(Screens.UserLogin, new UserLoginScreen());
            screenControls.Add(Screens.UserLogout, new UserLogoutScreen());
            screenControls.Add(Screens.LoadBarcodeError, new LoadBarcodeErrorScreen());
            screenControls.Add(Screens.RunComplete, new RunCompleteScreen());
            screenControls.Add(Screens.Tools, new ToolsScreen());
            screenControls.Add(Screens.DateTime, new DateTimeScreen());
            screenControls.Add(Screens.ManagerUsers, new UsersScreen());
            screenControls.Add(Screens.EditUser, new EditUserScreen());
            screenControls.Add(Screens.ChooseEmailNotification, new ChooseEmailNotificationScreen());
            screenControls.Add(Screens.ChooseCellularProvider, new ChooseCellularProviderScreen());
            screenControls.Add(Screens.ManageScripts, new ScriptsScreen());
            screenControls.Add(Screens.EditScript, new EditScriptScreen());
            screenControls.Add(Screens.SynchronizationStep, new SynchronizationStepScreen());
            screenControls.Add(Screens.Settings, new SettingScreen());
            screenControls.Add(Screens.NetworkSettings, new NetworkConfigurationScreen());
            screenControls.Add(Screens.ManualControl, new ManualControlScreen());
            screenControls.Add(Screens.SystemPurgeInstructions, new SystemPurgeInstructionScreen());
            screenControls.Add(Screens.InterfacePlateCleaningInstructions, new InterfacePlateCleaningInstructionScreen());
            screenControls.Add(Screens.UserSourceSelection, new UserSourceSelectionScreen());
            screenControls.Add(Screens.ChipRunSelection, new ChipRunSelectionScreen());
            screenControls.Add(Screens.EditSlaveList, new EditSlavesListScreen());
            screenControls.Add(Screens.EditGroupMode, new GroupModeConfigurationScreen());
            screenControls.Add(Screens.AddMoreSlaves, new AddMoreSlavesScreen());
            screenControls.Add(Screens.EditSlave, new EditSlaveScreen());


            masterScreenControls.Add(Screens.SelectChipCount, new SelectChipCountPage());
            masterScreenControls.Add(Screens.EjectLoadSlaves,new EjectLoadSlavesPage());
            masterScreenControls.Add(Screens.GenericSlavesError, new GenericErrorSlavesPage());
            masterScreenControls.Add(Screens.SelectSlavesScript, new SelectSlavesScriptPage());
            masterScreenControls.Add(Screens.GenericSlavesConfirm, new GenericConfirmSlavesPage());
            masterScreenControls.Add(Screens.SlavesRunning,new SlavesRunningPage());
            masterScreenControls.Add(Screens.SlavesDone,new SlavesDonePage());


            

            // initialize each IScreen
            foreach (IScreen screen in screenControls.Values)
                screen.Initialize(context);

            // Master pages are initialized with the same context, then the two overlays, so all of
            // them share one AppContext.
            foreach (IScreen screen in masterScreenControls.Values)
                screen.Initialize(context);

            this.slaveModeOverlay = new SlaveModeScreen();
            slaveModeOverlay.Initialize(context);

            this.masterModeOverlay = new MasterModeScreen();
            masterModeOverlay.Initialize(context);




            // Setup special controls
            this.keyboard = new FluidKeyboard();
            // The keyboard is created once and reused. It is not added to Controls here; InputText
            // adds it each time input is requested.
            keyboard.Cancel += keyboard_Cancel;
            keyboard.OK += keyboard_OK;

            Cursor.Hide();

            // Initial state only. UpdateScreen later toggles this together with the LOGIN/LOGOUT
            // text.
            toolButton.Visible = context.IsLoggedIn;
        }

        /// <summary>
        /// Stores the entered text in the context under "EditText" before queuing Acknowledge, so
        /// the executor can read it when it handles the event. The keyboard stays on screen until
        /// HideKeyboard removes it.
        /// </summary>
        void keyboard_OK(object sender, EventArgs e)
        {
            context["EditText"] = keyboard.EditText;
            context.Executor.QueueEvent(GUIEvents.Acknowledge);
        }

        /// <summary>
        /// Cancel removes the keyboard itself before queuing Cancel, unlike OK.
        /// </summary>
        void keyboard_Cancel(object sender, EventArgs e)
        {
            this.Controls.Remove(keyboard);
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }
        #endregion

        #region ICreateTimer Members

        /// <summary>
        /// Returns a new timer on every call; DestroyTimer does nothing with it.
        /// </summary>
        public Timer CreateTimer() { return new System.Windows.Forms.Timer(); }
        public void DestroyTimer() { }

        #endregion

        #region Methods intended to be invoked by the background thread
        /// <summary>
        /// Threads start only once the form is shown, so the form's handle exists before any
        /// worker thread calls BeginInvoke (under Mono, InvokeRequired is still false on other
        /// threads while Load runs, and a screen switched to then never paints).
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so the handle already exists when the threads below
            // begin posting work with BeginInvoke.
            Resources.EnableAnimations(this); // enable animations!

            // start the threads
            context.IFC.Start("IFC");
            // Each environment is started with its own name. The executor starts last, after the
            // threads it queues work for are already running.
            context.GUI.Start("GUI");
            context.SlaveEnv.Start("SLAVE"); // slave info mode updates
            context.ScriptEnvironment.Start("SCRIPT");
            context.Executor.Start("Executor");
        }

        /// <summary>
        /// Off the UI thread, BeginInvoke posts the delegate and returns without waiting, so
        /// background callers never block on the UI. Posted delegates run in the order they were
        /// posted. On the UI thread the delegate runs immediately and synchronously.
        /// </summary>
        private void DoInvoke(MethodInvoker method)
        {
            if (this.InvokeRequired) this.BeginInvoke(method);
            else method();
        }

        /// <summary>
        /// Pulls the current state from the context and pushes it into the header, labels, buttons,
        /// the current screen and any visible overlay. It can be called from any thread.
        /// </summary>
        public void UpdateScreen()
        {
            DoInvoke(delegate
            {
                // get various external settings that need to be displayed
                headerControl.IsPlateIn = context.IsPlateIn;
                headerControl.IsBusy = context.IsBusy;

                // update the screen
                if (currentIScreen != null) currentIScreen.UpdateScreen(false);
                // The label text is assigned only when the value differs, so repeated refreshes
                // leave unchanged labels alone.
                if (labelBarcode.Text != context.CurrentBarcode)
                    labelBarcode.Text = context.CurrentBarcode;
                if (labelUserName.Text != context.CurrentUser.Name)
                    labelUserName.Text = context.CurrentUser.Name;

                // The button's own text serves as the remembered login state. For example, when
                // logged in and the text still reads "LOGIN", this branch runs once and flips it
                // to "LOGOUT". Later calls fall through until the login state changes again.
                if (context.IsLoggedIn && userButton.Text == "LOGIN")
                {
                    userButton.Text = "LOGOUT";
                    toolButton.Visible = true;
                    // The small footer icon shows only when the logged-in user is a TopazUser.
                    pictureBoxTopazIcon.Visible = context.CurrentUser is TopazUser;
                }
                else if (!context.IsLoggedIn && userButton.Text == "LOGOUT")
                {
                    userButton.Text = "LOGIN";
                    toolButton.Visible = false;
                    pictureBoxTopazIcon.Visible = false;
                }


                //Update Slave mode button
                // hide the slave mode button if this unit is not part of a group
                if (context.GroupMembership == null && modeButton.Visible)
                    modeButton.Visible = false;

                // A SlaveIFC membership labels the button WORKER and a GroupMaster labels it
                // MASTER. Any other membership type shows the button but keeps whatever text it
                // had.
                if (context.GroupMembership != null)
                {
                    // display it
                    if (!modeButton.Visible)
                    {
                        modeButton.Visible = true;

                    }
                    // this is a slave
                    if ((context.GroupMembership is SlaveIFC) && (modeButton.Text != "WORKER"))
                    {
                        modeButton.Text = "WORKER";

                    }
                    // this is a master
                    else if ((context.GroupMembership is GroupMaster) && (modeButton.Text != "MASTER"))
                    {
                        modeButton.Text = "MASTER";
                    }
                }



                // Overlays are refreshed only while they are visible and the context's group mode
                // matches, which avoids updating a hidden overlay.
                if (context.CurrentGroupMode == GroupMode.Slave && slaveModeOverlay.Visible)
                    slaveModeOverlay.UpdateScreen(false);

                if (context.CurrentGroupMode == GroupMode.Master && masterModeOverlay.Visible)
                {
                    masterModeOverlay.UpdateScreen(false);
                    // The current master page is refreshed only alongside the master overlay,
                    // because it is displayed inside it.
                    if (currentMasterIScreen != null) currentMasterIScreen.UpdateScreen(false);
                }

            });

        }
        #endregion


        #region Screen Transitions

        /// <summary>
        /// Runs directly on the calling thread, unlike the public EnableActionButtons, which goes
        /// through DoInvoke.
        /// </summary>
        private void InternalEnableActionButtons()
        {
            if (currentIScreen != null)
                currentIScreen.EnableActionButtons();
        }

        /// <summary>
        /// Must run on the UI thread. Asking for the screen already shown only refreshes it and
        /// re-enables its buttons. Otherwise the old screen is hidden, the new one is looked up,
        /// then shown, fully updated and enabled in that order. All of this happens inside
        /// Suspend/ResumeLayout so the form lays out once.
        /// </summary>
        void InternalSwitchScreen(Screens newScreen)
        {
            if (currentScreen == newScreen)
            {
                // Different activity on the same screen. Update it!
                if (currentIScreen != null)
                {
                    currentIScreen.UpdateScreen(true);
                    currentIScreen.EnableActionButtons();
                }
                return;
            }

            this.SuspendLayout();

            // hide the current screen
            if (currentIScreen != null)
                currentIScreen.HideScreen();

            // switch the current screen
            currentScreen = newScreen;
            currentIScreen = screenControls[currentScreen];
            currentIScreen.ShowScreen();
            currentIScreen.UpdateScreen(true);
            currentIScreen.EnableActionButtons();

            this.ResumeLayout();
        }

        // these two are the only two methods that should be called from the GUI thread
        public void SwitchScreen(Screens newScreen)
        {
            DoInvoke(delegate
            {
                InternalSwitchScreen(newScreen);
            });
        }

        /// <summary>
        /// Show*Overlay sets this to true before posting, but Hide*Overlay clears it only inside
        /// the posted delegate. The flag can therefore read true slightly before an overlay appears
        /// and after a hide has been requested. InputText reads it to decide where the keyboard
        /// goes in the z-order.
        /// </summary>
        bool isOverlayShowing = false;
        public Boolean IsOverlayShowing
        {
            get { return this.isOverlayShowing; }
        }

        public void ShowSlaveOverlay()
        {
            this.isOverlayShowing = true;
            DoInvoke(delegate
            {
                this.SuspendLayout();

                // Show the right panel
                slaveModeOverlay.ShowScreen();

                this.ResumeLayout();
            });
        }

        public void HideSlaveOverlay()
        {
            DoInvoke(delegate
            {
                this.SuspendLayout();

                // Hide the right panel
                slaveModeOverlay.HideScreen();

                this.ResumeLayout();
                this.isOverlayShowing = false;
            });
        }

        
        public void ShowMasterOverlay()
        {
            this.isOverlayShowing = true;
            DoInvoke(delegate
            {
                this.SuspendLayout();

                // Show the right panel
                masterModeOverlay.ShowScreen();

                this.ResumeLayout();
            });
        }

        public void HideMasterOverlay()
        {
            DoInvoke(delegate
            {
                this.SuspendLayout();

                // Hide the right panel
                masterModeOverlay.HideScreen();

                this.ResumeLayout();
                this.isOverlayShowing = false;
            });
        }

        /// <summary>
        /// Mirrors InternalSwitchScreen for pages inside the master overlay, and suspends layout on
        /// the overlay instead of the form.
        /// </summary>
        void InternalSwitchMasterScreen(Screens newScreen)
        {
            if (currentMasterScreen == newScreen)
            {
                // Different activity on the same screen. Update it!
                if (currentMasterIScreen != null)
                {
                    currentMasterIScreen.UpdateScreen(true);
                    currentMasterIScreen.EnableActionButtons();
                }
                return;
            }

            this.MasterModeOverlay.SuspendLayout();

            // hide the current screen
            if (currentMasterIScreen != null)
                currentMasterIScreen.HideScreen();

            // switch the current screen
            currentMasterScreen = newScreen;
            currentMasterIScreen = masterScreenControls[currentMasterScreen];
            currentMasterIScreen.ShowScreen();
            currentMasterIScreen.UpdateScreen(true);
            currentMasterIScreen.EnableActionButtons();

            this.MasterModeOverlay.ResumeLayout();
        }

        // these two are the only two methods that should be called from the GUI thread
        public void SwitchMasterScreen(Screens newScreen)
        {
            DoInvoke(delegate
            {
                InternalSwitchMasterScreen(newScreen);
            });
        }

        /// <summary>
        /// Also disables the keyboard's buttons while it is a child of the form.
        /// EnableActionButtons does not re-enable the keyboard.
        /// </summary>
        public void DisableActionButtons()
        {
            DoInvoke(delegate
            {
                // disable the action buttons so that they won't process any click events given to them
                if (currentIScreen != null) currentIScreen.DisableActionButtons();
                if (Controls.Contains(keyboard)) keyboard.DisableActionButtons();
            });
        }

        public void EnableActionButtons() 
        {
            DoInvoke(delegate
            {
                if (currentIScreen != null) currentIScreen.EnableActionButtons();
            });
        }
        #endregion


        #region Special Screens
        public void ShowConfirmScreen(string message, string details)
        {
            ShowConfirmScreen(message, details, null, null, null, null);
        }
        /// <summary>
        /// Goes through InternalSwitchScreen first, so a confirm screen that is already showing is
        /// refreshed rather than re-shown. The cast then relies on Screens.GenericConfirm being
        /// registered with a GenericConfirmScreen, whose ShowScreen overload receives the labels
        /// and event names. The short overload passes null for all four of these.
        /// </summary>
        public void ShowConfirmScreen(string message, string details, string cancelButtonLabel, string okButtonLabel, string cancelTriggerEvent, string okTriggerEvent)
        {
            DoInvoke(delegate
            {
                this.InternalSwitchScreen(Screens.GenericConfirm);
                (currentIScreen as GenericConfirmScreen).ShowScreen(message, details, cancelButtonLabel, okButtonLabel, cancelTriggerEvent, okTriggerEvent);
            });
        }

        public void InputText(string message)
        {
            // The overloads chain down to the full one. This shortest form means Full mode, no
            // initial text, no validator, an "OK" label and no password masking.
            InputText(KeyboardMode.Full, message, null, null);
        }
        public void InputText(KeyboardMode mode, string message, string initialText, IKeyboardValidator validator)
        {
            this.InputText(mode, message, initialText, validator, "OK");
        }
        public void InputText(KeyboardMode mode, string message, string initialText, IKeyboardValidator validator, string okButtonLabel)
        {
            this.InputText(mode, message, initialText, validator, okButtonLabel, false);
        }

        public void InputText(KeyboardMode mode, string message, string initialText, IKeyboardValidator validator, string okButtonLabel, Boolean isPassword)
        {
            DoInvoke(delegate
            {
                this.SuspendLayout();

                // The prompt is configured before the keyboard is added. IsPassword is set after
                // InputText.
                keyboard.InputText(mode, message, initialText, validator, okButtonLabel);
                keyboard.IsPassword = isPassword;
                this.Controls.Add(keyboard);

                // Index 0 is the front of the z-order. Without an overlay the keyboard goes to the
                // very front. With an overlay it goes to index 1, so whatever holds index 0 stays
                // above it. With the form's nine designer controls plus the keyboard, Math.Min(1,
                // 9) gives 1. The Min only changes the result when the collection holds a single
                // control.
                if (!this.isOverlayShowing)
                    this.Controls.SetChildIndex(keyboard, 0);
                else
                    this.Controls.SetChildIndex(keyboard, Math.Min(1, this.Controls.Count - 1));

                keyboard.IsBlinking = true;

                this.ResumeLayout();
            });
        }
        /// <summary>
        /// Clears blinking first and removes the keyboard only if it is currently a child, so a
        /// call while no keyboard is shown changes nothing else.
        /// </summary>
        public void HideKeyboard()
        {
            DoInvoke(delegate
            {
                keyboard.IsBlinking = false;
                if (Controls.Contains(keyboard))
                    Controls.Remove(keyboard);
            });
        }
        #endregion

        /// <summary>
        /// Clicks only queue an event; the executor decides which screen follows.
        /// </summary>
        private void userButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Users);
        }

        private void toolButton_Click(object sender, EventArgs e)
        {
            context.Executor.QueueEvent(GUIEvents.Tools);
        }



        #region Font Smooth Disablement Control Methods

        /// <summary>
        /// Calls the CoreDLL function to Turn ON the Font Smoothing
        /// </summary>
        public void ActiveFontSmoothing()
        {
            // SPI_SETFONTSMOOTHING reads the on/off state from uiParam, so -1 switches smoothing
            // on and 0 switches it off. fWinIni 0 passes no update flags.
            SystemParametersInfo(SPI_SETFONTSMOOTHING,-1,IntPtr.Zero,0);
        }

        /// <summary>
        /// Calls the CoreDLL function to turn OFF the Font Smoothibg
        /// </summary>
        public void DeactiveFontSmoothing()
        {
            SystemParametersInfo(SPI_SETFONTSMOOTHING, 0, IntPtr.Zero, 0);
        }

        /// <summary>
        /// Calls the CoreDLL function to Load a new TTF File at the Runtime
        /// </summary>
        /// <param name="path"></param>
        public static void AddFont(string path) 
        {
            // The int result of AddFontResource is discarded, so a failed load is not reported to
            // the caller.
            AddFontResource(path);
        }



        #endregion

        #region Function to Save The Font Smoothing Registry.

        public static bool SaveRegistry()
        {
            // 0x80000002 is HKEY_LOCAL_MACHINE, and RegFlushKey returns 0 on success.
            return RegFlushKey(0x80000002) == 0;
        }
        #endregion
        #region Slave Mode codes

        /// <summary>
        /// The action depends on membership type and the current group mode. From Single mode the
        /// click asks to enter slave or master mode; from any other mode it asks to exit. With no
        /// membership the click does nothing, and UpdateScreen hides the button in that case.
        /// </summary>
        private void modeButton_Click(object sender, EventArgs e)
        {
            
            if (context.GroupMembership != null)
            {
                // this is a slave and you want to leave slave mode
                if (context.GroupMembership is SlaveIFC)
                {
                    if (context.CurrentGroupMode == GroupMode.Single)
                    {
                        context.Executor.QueueEvent(GUIEvents.EnterSlaveMode);
                    }
                    else
                    {
                        context.Executor.QueueEvent(GUIEvents.ExitSlaveMode);
                    }
                }
                else if (context.GroupMembership is GroupMaster)
                {
                    if (context.CurrentGroupMode == GroupMode.Single)
                    {
                        // a user must be logged in to go into master mode, so prompt for a user since we aren't logged in
                        if (context.IsLoggedIn)
                        {
                            context.Executor.QueueEvent(GUIEvents.EnterMasterMode);
                        }
                        else
                        {
                            // The executor's flag is set before Users is queued, so it is already
                            // in place when the queued login event is processed.
                            context.Executor.wasGoingIntoMasterMode = true;
                            context.Executor.QueueEvent(GUIEvents.Users);
                        }
                    }
                    else
                    {
                        context.Executor.QueueEvent(GUIEvents.ExitMasterMode);
                    }
                }
            }
        }

        #endregion
    }
}
