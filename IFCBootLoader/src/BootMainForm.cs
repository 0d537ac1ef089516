/*
 * Runs a full-screen screen with two tabs: one panel for updates and one for exporting logs. Each
 * action button disables the controls, starts a dot-animation timer and queues its work on a
 * thread-pool thread. Update work runs batch scripts under \Hard Disk2\<machine type> through cmd
 * and waits for them. It then judges the outcome from the script's exit code and from values in
 * the IFCBootLoader registry key that the scripts are expected to set. Every worker path ends in
 * ShowResult, which returns to the UI thread to stop the timers, show an UpdateResultControl and
 * re-enable the controls. Log export copies the instrument's .txt logs to \Hard
 * Disk2\IFC_Controller_Logs, adding the serial number to each file name.
 */
using System;
using Microsoft.Win32;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace IFCBootLoader
{
    public class BootMainForm : System.Windows.Forms.Form
    {

        //for update messages
        private bool hasSoftwareUpdate, hasFirmwareUpdate;
        /// <summary>
        /// Created on the first ShowResult and reused for every later result.
        /// </summary>
        private UpdateResultControl resultControl;
        /// <summary>
        /// Dot counter shared by both progress timers. StartUpdate and StartExport reset it to 0,
        /// and each tick cycles it through 1, 2, 3, 0.
        /// </summary>
        private int k;
        /// <summary>
        /// Captured at the end of the constructor after fluidLabel1 is cleared. ShowResult puts
        /// this text back when an operation ends.
        /// </summary>
        private string defaultText;
        private System.Windows.Forms.Timer progressTimer;
        private System.Windows.Forms.Timer progressTimer2;
        /// <summary>
        /// Names the subfolder of \Hard Disk2 that holds the update scripts. It comes from the
        /// IFCApplication registry key, with "M48" when the value is absent.
        /// </summary>
        private string machineType;

        //for log files export
        private string errorText;

        private System.ComponentModel.IContainer components;
        private MobileUI.FluidButton updateSoftwareButton;
        private MobileUI.FluidButton updateFirmwareButton;
        private MobileUI.FluidLabel fluidLabel1;
        private MobileUI.FluidButton updateAllButton;
        private MobileUI.FluidTabSelector fluidTabSelector1;
        private Panel panelUpdate;
        private Panel panelUtility;
        private MobileUI.FluidLabel fluidLabel2;
        private MobileUI.FluidButton exportLogButton;

        public string ErrorText
        {
            get { return errorText;  }
            set { errorText = value; }
        }

        /// <summary>
        /// Adds the two tabs in the order SelectTab expects: index 0 is Update and index 1 is
        /// Utility. It also stacks both panels at x 0, so only their Visible flags decide which one
        /// shows.
        /// </summary>
        private void PrepareDisplayItems()
        {
            int tabWidth = 280;
            MobileUI.FluidTabItem item = new MobileUI.FluidTabItem();
            item.Name = "Update";
            item.Width = tabWidth;
            fluidTabSelector1.Items.Add(item);

            item = new MobileUI.FluidTabItem();
            item.Name = "Utility";
            item.Width = tabWidth;
            fluidTabSelector1.Items.Add(item);
            
            // The designer places panelUtility at x 640, just past the 640-wide client area.
            // Moving both panels to x 0 makes them overlap.
            panelUpdate.Location = new System.Drawing.Point(0,panelUpdate.Location.Y);
            panelUtility.Location = new System.Drawing.Point(0, panelUtility.Location.Y);

            // The first item is selected before the handler is attached, so this assignment does
            // not run tabSelector_SelectedItemChanged.
            fluidTabSelector1.SelectedItem = fluidTabSelector1.Items[0];
            fluidTabSelector1.SelectedItemChanged += new System.EventHandler(this.tabSelector_SelectedItemChanged);
        }

        /// <summary>
        /// Converts the selected tab into its index. A null selection falls back to the Update tab.
        /// </summary>
        private void tabSelector_SelectedItemChanged(object sender, EventArgs e)
        {
            if (fluidTabSelector1.SelectedItem != null)
            {
                SelectTab(this.fluidTabSelector1.Items.IndexOf(this.fluidTabSelector1.SelectedItem));
            }
            else
            {
                SelectTab(0);
            }
        }

        /// <summary>
        /// Exactly one panel is made visible. Index 1 shows Utility, and every other index shows
        /// Update.
        /// </summary>
        private void SelectTab(int index)
        {
            this.fluidTabSelector1.SelectedItem = this.fluidTabSelector1.Items[index];
            switch (index)
            {
                case 0: //update
                    panelUpdate.Visible = true;
                    panelUtility.Visible = false;
                    break;
                case 1: //utility
                    panelUpdate.Visible = false;
                    panelUtility.Visible = true;
                    break;
                default:
                    panelUpdate.Visible = true;
                    panelUtility.Visible = false;
                    break;
            }
        }


        /// <summary>
        /// Order matters here: InitializeComponent creates the controls, PrepareDisplayItems adds
        /// the tabs, and only then can SelectTab(0) index into Items.
        /// </summary>
        public BootMainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            PrepareDisplayItems();
            Application.DoEvents();
            Application.DoEvents();
            Application.DoEvents();
            SelectTab(0);

            // Registry.GetValue returns the "M48" default when the value name is missing, but
            // returns null when the whole key is missing; the ?? operator covers that second case.
            machineType = (string)(Microsoft.Win32.Registry.GetValue
                ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCApplication",
                        "MachineType",
                        "M48") ?? "M48");

            // With machine type "M48", this checks \Hard Disk2\M48\Software, and the next line
            // checks \Hard Disk2\M48\Firmware.
            hasSoftwareUpdate = Directory.Exists(@"\Hard Disk2\" + machineType + @"\Software");
            hasFirmwareUpdate = Directory.Exists(@"\Hard Disk2\" + machineType + @"\Firmware");
            updateFirmwareButton.Visible = hasFirmwareUpdate;
            updateSoftwareButton.Visible = hasSoftwareUpdate;

            // UPDATE ALL shows even when neither folder exists. In that case UpdateAll skips both
            // steps, flushes the registry and reports SuccessAll.
            updateAllButton.Visible = true;


            // Update display timer
            progressTimer = new System.Windows.Forms.Timer();
            progressTimer.Interval = 1000;  // every 1 sec
            progressTimer.Enabled = false;
            progressTimer.Tick += new System.EventHandler(progressTimer_Tick);

            progressTimer2 = new System.Windows.Forms.Timer();
            progressTimer2.Interval = 500;  // every 0.5 sec
            progressTimer2.Enabled = false;
            progressTimer2.Tick += new System.EventHandler(progressTimer2_Tick);

            // The label is cleared and that empty text becomes defaultText, the text ShowResult
            // restores.
            fluidLabel1.Text = "";
            defaultText = fluidLabel1.Text;
        }

        /// <summary>
        /// Because StartUpdate sets k to 0, successive ticks show "Updating.", "Updating..",
        /// "Updating..." and then "Updating", repeating every four seconds.
        /// </summary>
        private void progressTimer_Tick(object sender, System.EventArgs e)
        {
            k ++;

            if (k > 3)
            {
                k = 0;
            }

            String s = "";

            for (int i = 0; i < k; i ++)
            {
                s += ".";
            }

            fluidLabel1.Text = "Updating" + s;
        }

        /// <summary>
        /// Same cycle as progressTimer_Tick, but on fluidLabel2 with "Exporting" and every half
        /// second. Both timers share k.
        /// </summary>
        private void progressTimer2_Tick(object sender, System.EventArgs e)
        {
            k++;

            if (k > 3)
            {
                k = 0;
            }

            String s = "";

            for (int i = 0; i < k; i++)
            {
                s += ".";
            }

            fluidLabel2.Text = "Exporting" + s;
        }

        #region Updates

        /// <summary>
        /// The controls are disabled on the UI thread before the work is queued. The worker then
        /// blocks on the script without freezing the message loop.
        /// </summary>
        private void updateAllButton_Click(object sender, System.EventArgs e)
        {
            StartUpdate();

            ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateAll), null);            
        }

        private void updateFirmwareButton_Click(object sender, System.EventArgs e)
        {
            StartUpdate();

            ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateFirmware), null);            
        }

        private void updateSoftwareButton_Click(object sender, System.EventArgs e)
        {
            StartUpdate();

            ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateSoftware), null);            
        }


        /// <summary>
        /// Every button and the tab selector are disabled so no second operation can start. Only
        /// ShowResult turns them back on.
        /// </summary>
        private void StartUpdate()
        {
            k = 0;
            updateAllButton.Enabled = false;
            updateSoftwareButton.Enabled = false;
            updateFirmwareButton.Enabled = false;
            exportLogButton.Enabled = false;
            fluidTabSelector1.Enabled = false;
            
            progressTimer.Enabled = true;
        }


        /// <summary>
        /// Same lockout as StartUpdate, but it animates fluidLabel2 through progressTimer2.
        /// </summary>
        private void StartExport()
        {
            k = 0;
            updateAllButton.Enabled = false;
            updateSoftwareButton.Enabled = false;
            updateFirmwareButton.Enabled = false;
            exportLogButton.Enabled = false;
            fluidTabSelector1.Enabled = false;

            progressTimer2.Enabled = true;
        }

        /// <summary>
        /// Runs software first, then firmware. Any software failure returns before firmware starts,
        /// and the registry is flushed only when every step that ran succeeded.
        /// </summary>
        private void UpdateAll(Object o)
        {
            if (hasSoftwareUpdate)
            {
                // Both software values are reset to 0 before the script runs. The script is
                // expected to write a nonzero SoftwareUpdateError on failure.
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "LastSoftwareUpdateOK",
                                0);
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "SoftwareUpdateError",
                                0);

                Process p = null;
                try
                {
                    // If starting cmd or waiting on it throws, the result is SoftwareError and the
                    // registry is not read.
                    p = System.Diagnostics.Process.Start("cmd", "/K \"\\Hard Disk2\\" + machineType + "\\Software\\software_update_script.bat\"");

                    p.WaitForExit();
                }
                catch
                {
                    ShowResult(UpdateResult.SoftwareError);
                    return;
                }                         
        
                
                // The default of 1 makes a missing SoftwareUpdateError value count as a failure.
                int result = (int)Microsoft.Win32.Registry.GetValue
                    ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                            "SoftwareUpdateError",
                            1);

                if (result > 0)
                {
                    Microsoft.Win32.Registry.SetValue
                            ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                    "LastSoftwareUpdateOK",
                                    0);
                }
                else
                {
                    Microsoft.Win32.Registry.SetValue
                            ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                    "LastSoftwareUpdateOK",
                                    1);
                }

                // Success needs both a zero exit code and a SoftwareUpdateError of 0.
                if (p.ExitCode != 0 || result != 0)
                {
                    ShowResult(UpdateResult.SoftwareError);
                    return;
                }
            }

            if (hasFirmwareUpdate)
            {
                // LastFirmwareUpdateOK is cleared to 0, so the firmware script must set it to 1 to
                // pass. A missing value reads as the default 0 and fails.
                Microsoft.Win32.Registry.SetValue
                                ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                        "LastFirmwareUpdateOK",
                                        0);

                Process p2 = null;
                try
                {
                    p2 = System.Diagnostics.Process.Start("cmd", "/K \"\\Hard Disk2\\" + machineType + "\\Firmware\\firmware_update_script.bat\"");

                    p2.WaitForExit();
                }
                catch
                {
                    ShowResult(UpdateResult.FirmwareError);
                    return;
                }

                int result2 = (int)Microsoft.Win32.Registry.GetValue
                    ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                            "LastFirmwareUpdateOK",
                            0);

                if (p2.ExitCode != 0 || result2 != 1)
                {
                    ShowResult(UpdateResult.FirmwareError);
                    return;
                }
            }

            SaveRegistry();
            
            //if the updates are validated, then show a specific Success message
            ShowResult(UpdateResult.SuccessAll);
        }

        /// <summary>
        /// Follows the same registry steps as the software half of UpdateAll. Unlike UpdateAll, it
        /// flushes the registry before judging the result, so the recorded outcome is flushed on
        /// failure too. A failure to start the script returns without a flush.
        /// </summary>
        private void UpdateSoftware(Object o)
        {
            Process p = null;

            try
            {
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "LastSoftwareUpdateOK",
                                0);
            
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "SoftwareUpdateError",
                                0);            
                

                p = System.Diagnostics.Process.Start("cmd", "/K \"\\Hard Disk2\\" + machineType + "\\Software\\software_update_script.bat\"");

                p.WaitForExit();
            }
            catch (Exception e)
            {
                ShowResult(UpdateResult.SoftwareError);
                return;
            }

            int result = (int)Microsoft.Win32.Registry.GetValue
                ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                        "SoftwareUpdateError",
                        1);

            if (result > 0)
            {
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "LastSoftwareUpdateOK",
                                0);
            }
            else
            {
                Microsoft.Win32.Registry.SetValue
                        ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                "LastSoftwareUpdateOK",
                                1);
            }

            SaveRegistry();

            // For example, exit code 0 with SoftwareUpdateError 2 gives SoftwareError, even though
            // the flush already ran.
            if (p.ExitCode != 0 || result != 0)
            {
                ShowResult(UpdateResult.SoftwareError);
                return;
            }

            //if the updates are validated, then show a specific Success message
            ShowResult(UpdateResult.SuccessSoftware);
        }


        /// <summary>
        /// Follows the same steps as the firmware half of UpdateAll, but flushes the registry
        /// whether or not the script reported success.
        /// </summary>
        private void UpdateFirmware(Object o)
        {
            Process p2 = null;

            try
            {
                Microsoft.Win32.Registry.SetValue
                                ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                                        "LastFirmwareUpdateOK",
                                        0);
                
                p2 = System.Diagnostics.Process.Start("cmd", "/K \"\\Hard Disk2\\" + machineType + "\\Firmware\\firmware_update_script.bat\"");

                p2.WaitForExit();
            }
            catch
            {
                ShowResult(UpdateResult.FirmwareError);
                return;
            }

            int result2 = (int)Microsoft.Win32.Registry.GetValue
                    ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCBootLoader",
                            "LastFirmwareUpdateOK",
                            0);

            SaveRegistry();
            
            if (p2.ExitCode != 0 || result2 != 1)
            {
                ShowResult(UpdateResult.FirmwareError);
                return;
            }

            //if the updates are validated, then show a specific Success message
            ShowResult(UpdateResult.SuccessFirmware);
        }

        /// <summary>
        /// Called from worker threads. BeginInvoke queues the delegate on the UI thread and returns
        /// at once, so the worker finishes without waiting for the display.
        /// </summary>
        private void ShowResult(UpdateResult result)
        {
            this.BeginInvoke(new MethodInvoker(
                delegate()
                {
                    progressTimer.Enabled = false;
                    progressTimer2.Enabled = false;
                    fluidLabel1.Text = defaultText;

                    if (resultControl == null)
                    {
                        resultControl = new UpdateResultControl();
                    }

                    this.Controls.Add(resultControl);
                    // Index 0 puts the result control at the front of the z-order, above both
                    // panels.
                    this.Controls.SetChildIndex(resultControl, 0);

                    resultControl.ShowMessage(result);
                    // All controls are re-enabled, but hidden update buttons stay hidden because
                    // only Enabled changes.
                    updateAllButton.Enabled = true;
                    updateSoftwareButton.Enabled = true;
                    updateFirmwareButton.Enabled = true;
                    exportLogButton.Enabled = true;
                    fluidTabSelector1.Enabled = true;
                }
            ));
        }

        /// <summary>
        /// Calls RegFlushKey in coredll.dll, the Windows CE system library, to write registry
        /// changes to persistent storage.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        static extern uint RegFlushKey(uint hKey);
        /// <summary>
        /// Returns true only when RegFlushKey returns 0 (ERROR_SUCCESS) for HKEY_LOCAL_MACHINE.
        /// </summary>
        public bool SaveRegistry()
        {
            uint i = RegFlushKey(0x80000002); // HKEY_LOCAL_MACHINE
            if (i == 0) // ERROR_SUCCESS
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Logs export

        /// <summary>
        /// export system logs
        /// </summary>
        private void ExportLogFile(object o)
        {
            // Cleared first so that a successful export leaves no message from an earlier failed
            // one.
            errorText = null;

            //Check that the USB key is inserted on the right USB port
            if (!Directory.Exists(@"\Hard Disk2\" ))
            {
                errorText = "The USB key is missing or not properly inserted.";
                ShowResult(UpdateResult.ExportLogError);
                return;
            }

            //create the log directory
            try
            {
                // CreateDirectory does nothing if the folder already exists, so repeated exports
                // write into the same folder.
                Directory.CreateDirectory(Path.Combine(@"\Hard Disk2", "IFC_Controller_Logs"));
            }
            catch (Exception)
            {
                errorText = "There was an error while trying to create the 'IFC_Controller_Logs' directory on the USB key root";
                ShowResult(UpdateResult.ExportLogError);
                return;
            }


            try
            {
                string exportLogPath = Path.Combine(@"\Hard Disk2", "IFC_Controller_Logs");

                //get the instrument serial number from the registry
                string serialNumber = (string)Microsoft.Win32.Registry.GetValue
                    ("HKEY_LOCAL_MACHINE\\SOFTWARE\\Pelmemex\\IFCApplication",
                            "InstrumentSerialNumber",
                            "IFC-0001");

                //copy all .txt files from the log directory of the instrument
                //Remark: there should be only one in that directory, the one written
                //in the current session. But if there is more, we copy and save all of them.
                if (Directory.Exists(@"\Hard Disk\IFC\Log\"))
                {
                    // Each log keeps its name with the serial number appended. Under the default
                    // serial, app.txt is copied as app_IFC-0001.txt and overwrites any earlier
                    // copy.
                    string[] files = Directory.GetFiles(@"\Hard Disk\IFC\Log\", "*.txt");

                    // An empty log folder is treated the same as a missing one.
                    if (files.Length <= 0)
                    {
                        errorText = "There is no log file.";
                        ShowResult(UpdateResult.ExportLogError);
                        return;
                    }

                    foreach (string file in files)
                    {
                        //add the device serial number to the file name to copy
                        File.Copy(file, Path.Combine(exportLogPath,
                            string.Format("{0}_{1}.txt",
                            Path.GetFileNameWithoutExtension(file), serialNumber)), true);
                    }
                }
                else
                {
                    errorText = "There is no log file.";
                    ShowResult(UpdateResult.ExportLogError);
                    return;
                }

                //copy critical.txt found at the root of the instrument
                string f2 = @"\Hard Disk\critical.txt";
                // critical.txt is optional: if it is missing there is no error, and if it is
                // present it is copied as critical_<serial>.txt.
                if (File.Exists(f2))
                {
                    File.Copy(f2, Path.Combine(exportLogPath,
                            String.Format("{0}_{1}.txt",
                            Path.GetFileNameWithoutExtension(f2), serialNumber)), true);
                }

            }
            catch (Exception)
            {
                // Any exception while copying gives this one message. Files copied before the
                // failure stay on the key.
                errorText = "There was an error while copying logs on the UBS key";
                ShowResult(UpdateResult.ExportLogError);
                return;
            }

            ShowResult(UpdateResult.SuccessExportLog);
        }

        /// <summary>
        /// Export runs on a thread-pool thread, like the updates, and ends through ShowResult.
        /// </summary>
        private void fluidButtonExportLog_Click(object sender, EventArgs e)
        {            
            StartExport();

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportLogFile), null);            
        }
        #endregion

        


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.updateSoftwareButton = new MobileUI.FluidButton();
            this.updateFirmwareButton = new MobileUI.FluidButton();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.updateAllButton = new MobileUI.FluidButton();
            this.fluidTabSelector1 = new MobileUI.FluidTabSelector();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.panelUtility = new System.Windows.Forms.Panel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.exportLogButton = new MobileUI.FluidButton();
            this.panelUpdate.SuspendLayout();
            this.panelUtility.SuspendLayout();
            this.SuspendLayout();
            // 
            // updateSoftwareButton
            // 
            this.updateSoftwareButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.updateSoftwareButton.Location = new System.Drawing.Point(350, 263);
            this.updateSoftwareButton.Name = "updateSoftwareButton";
            this.updateSoftwareButton.Size = new System.Drawing.Size(266, 107);
            this.updateSoftwareButton.TabIndex = 0;
            this.updateSoftwareButton.Text = "UPDATE SOFTWARE";
            this.updateSoftwareButton.Click += new System.EventHandler(this.updateSoftwareButton_Click);
            // 
            // updateFirmwareButton
            // 
            this.updateFirmwareButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.updateFirmwareButton.Location = new System.Drawing.Point(24, 263);
            this.updateFirmwareButton.Name = "updateFirmwareButton";
            this.updateFirmwareButton.Size = new System.Drawing.Size(266, 107);
            this.updateFirmwareButton.TabIndex = 0;
            this.updateFirmwareButton.Text = "UPDATE FIRMWARE";
            this.updateFirmwareButton.Click += new System.EventHandler(this.updateFirmwareButton_Click);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.IsRemind = false;
            this.fluidLabel1.Location = new System.Drawing.Point(55, 25);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(529, 56);
            this.fluidLabel1.TabIndex = 1;
            this.fluidLabel1.Text = "IFC Update Utility";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // updateAllButton
            // 
            this.updateAllButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.updateAllButton.Location = new System.Drawing.Point(146, 96);
            this.updateAllButton.Name = "updateAllButton";
            this.updateAllButton.Size = new System.Drawing.Size(347, 131);
            this.updateAllButton.TabIndex = 0;
            this.updateAllButton.Text = "UPDATE ALL";
            this.updateAllButton.Click += new System.EventHandler(this.updateAllButton_Click);
            // 
            // fluidTabSelector1
            // 
            this.fluidTabSelector1.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.fluidTabSelector1.Location = new System.Drawing.Point(0, 0);
            this.fluidTabSelector1.Name = "fluidTabSelector1";
            this.fluidTabSelector1.Size = new System.Drawing.Size(640, 70);
            this.fluidTabSelector1.TabIndex = 2;
            this.fluidTabSelector1.Text = "fluidTabSelector1";
            // 
            // panelUpdate
            // 
            this.panelUpdate.BackColor = System.Drawing.Color.White;
            this.panelUpdate.Controls.Add(this.fluidLabel1);
            this.panelUpdate.Controls.Add(this.updateAllButton);
            this.panelUpdate.Controls.Add(this.updateSoftwareButton);
            this.panelUpdate.Controls.Add(this.updateFirmwareButton);
            this.panelUpdate.Location = new System.Drawing.Point(0, 70);
            this.panelUpdate.Name = "panelUpdate";
            this.panelUpdate.Size = new System.Drawing.Size(640, 410);
            // 
            // panelUtility
            // 
            this.panelUtility.BackColor = System.Drawing.Color.White;
            this.panelUtility.Controls.Add(this.fluidLabel2);
            this.panelUtility.Controls.Add(this.exportLogButton);
            this.panelUtility.Location = new System.Drawing.Point(640, 70);
            this.panelUtility.Name = "panelUtility";
            this.panelUtility.Size = new System.Drawing.Size(640, 410);
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.IsRemind = false;
            this.fluidLabel2.Location = new System.Drawing.Point(70, 14);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(529, 56);
            this.fluidLabel2.TabIndex = 1;
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // exportLogButton
            // 
            this.exportLogButton.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.exportLogButton.Location = new System.Drawing.Point(146, 96);
            this.exportLogButton.Name = "exportLogButton";
            this.exportLogButton.Size = new System.Drawing.Size(347, 131);
            this.exportLogButton.TabIndex = 0;
            this.exportLogButton.Text = "EXPORT LOG FILE";
            this.exportLogButton.Click += new System.EventHandler(this.fluidButtonExportLog_Click);
            // 
            // BootMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.panelUtility);
            this.Controls.Add(this.panelUpdate);
            this.Controls.Add(this.fluidTabSelector1);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BootMainForm";
            this.Text = "Form1";
            this.TopMost = true;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panelUpdate.ResumeLayout(false);
            this.panelUtility.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
