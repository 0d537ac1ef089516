/*
 * Settings screen that shows instrument information and lets the user change session logging and a
 * few configuration options. ShowScreen fills the controls from the inherited context each time
 * the screen appears. On the first call it also records the log's level and each writer's level.
 * saveButton_Click uses those recorded levels to undo full logging, and for administrators it
 * writes the other options back and persists them. Both buttons end by posting a GUI event
 * (Acknowledge or Cancel), so the caller decides what happens next. ShowScreen must run before a
 * save for the restore to have real levels.
 */
using System;
using System.Windows.Forms;


using MobileUI;
using Logger;
using System.Collections.Generic;

namespace IFCApplication
{
	public class SettingScreen : FullScreenControl
	{
		/// <summary>
		/// Keeps the level snapshot to the first ShowScreen, so a later visit made while full
		/// logging is on does not record VeryVerbose as the level to return to.
		/// </summary>
		private bool isFirstTime = true;
		private bool fullLoggingEnabled = false;
		private LogEventLevel lastLevel;
		/// <summary>
		/// Holds each writer's level from the first display; a writer added after that has no entry
		/// and stays at VeryVerbose when full logging is turned off.
		/// </summary>
		private Dictionary<LogWriter, LogEventLevel> lastLevels = new Dictionary<LogWriter, LogEventLevel>();

		private System.ComponentModel.IContainer components = null;
		private MobileUI.FluidRadioButton radioButtonEnableFullLogging;
		private MobileUI.FluidRadioButton radioButtonEnableAlarm;
		private MobileUI.FluidRadioButton radioButtonEnableBarcode;
		private MobileUI.FluidLabel fluidLabel1;
		private MobileUI.FluidLabel fluidLabel2;
		private MobileUI.FluidLabel fluidLabel3;
		private MobileUI.FluidLabel fluidLabel5;
		private MobileUI.FluidLabel fluidLabel6;
		private MobileUI.FluidLabel fluidLabel7;
		private MobileUI.FluidLabel labelSoftwareVersion;
		private MobileUI.FluidLabel labelFirmwareVersion;
		private MobileUI.FluidLabel labelChipSupported;
		private MobileUI.FluidLabel labelSerialNumber;
		private MobileUI.FluidButton saveButton;
		private MobileUI.FluidButton backButton;
		private MobileUI.FluidLabel labelChipRunCount;
		private MobileUI.FluidLabel fluidLabelChipRunCount;
		private MobileUI.FluidRadioButton RadioButtonEnableBarcodeSerialsValidation;
		private MobileUI.FluidLabel fluidLabelSelfCalDate;
		private MobileUI.FluidLabel labelSelfCalDate;

		public SettingScreen()
		{
			this.InitializeComponent();
			this.isFirstTime = true;
		}

		private void saveButton_Click( object sender, System.EventArgs e )
		{
            // Full logging
            if ( this.radioButtonEnableFullLogging.IsChecked == true )
            {
                // Raises the log and every current writer to VeryVerbose, overriding their
                // individual levels.
                Log.ActiveLog.Level = LogEventLevel.VeryVerbose;
                foreach ( LogWriter writer in Log.ActiveLog.Writers )
                    writer.Level = LogEventLevel.VeryVerbose;

                this.fullLoggingEnabled = true;
            }
            else
            {
                // Restores only when this screen turned full logging on; an unchecked box with the
                // flag false leaves the levels as they are.
                if ( this.fullLoggingEnabled == true )
                {
                    Log.ActiveLog.Level = this.lastLevel;
                    foreach ( LogWriter writer in Log.ActiveLog.Writers )
                    {
                        if ( this.lastLevels.ContainsKey( writer ) == true )
                            writer.Level = this.lastLevels[writer];
                    }

                    this.fullLoggingEnabled = false;
                }
            }

            // Non-administrators can only toggle logging; they still get the Acknowledge event
            // below.
            if ( this.context.CurrentUser.IsAdministrator == true )
            {
                // Enable on/off barcode
                if ( this.context.HardwareConfiguration.HasBarcode == true )
                    this.context.SoftwareConfiguration.UseBarcode = this.radioButtonEnableBarcode.IsChecked;

                // Set to true on every administrator save, whatever the controls show.
                this.context.UserManager.LoginRequired = true;
                this.context.SoftwareConfiguration.AlarmEnabled = this.radioButtonEnableAlarm.IsChecked;
				this.context.SoftwareConfiguration.ValidateRFIDSerials = this.RadioButtonEnableBarcodeSerialsValidation.IsChecked;

				// The new values are applied first, then written out by the save call that
				// follows.
				this.context.IFC.ApplySettings();

				this.context.IFC.SaveSoftwareConfiguration();
            }

            // Raise ack 
            this.context.GUI.AppendEvent( GUIEvents.Acknowledge );
		}

		/// <summary>
		/// Cancel writes nothing back; the next ShowScreen reloads the controls from the
		/// configuration.
		/// </summary>
		private void backButton_Click( object sender, EventArgs e )
		{
			this.context.GUI.AppendEvent( GUIEvents.Cancel );
		}

		public override void ShowScreen()
		{
			// Call super class
			base.ShowScreen();

			// Cache old log level
			if ( this.isFirstTime == true )
			{
				this.lastLevel = Log.ActiveLog.Level;
                foreach ( LogWriter writer in Log.ActiveLog.Writers )
                    this.lastLevels.Add( writer, writer.Level );

				this.isFirstTime = false;
			}

			// The box reflects this screen's session flag, not the log's current level.
			this.radioButtonEnableFullLogging.IsChecked = this.fullLoggingEnabled;

			// Show and hide specifics controls
			this.radioButtonEnableFullLogging.Visible = true;      
			this.saveButton.Visible = true;

			// On some models, barcode not available or enabled
			this.radioButtonEnableBarcode.Visible = this.context.HardwareConfiguration.HasBarcode && this.context.CurrentUser.IsAdministrator;   // Hide barcode setting on non admin logins

			// Control barcode
			if ( this.context.HardwareConfiguration.HasBarcode == true )
				this.radioButtonEnableBarcode.IsChecked = this.context.SoftwareConfiguration.UseBarcode;

			// Control alarm
			this.radioButtonEnableAlarm.IsChecked = this.context.SoftwareConfiguration.AlarmEnabled;

			// Hide title and alarm setting
			this.fluidLabel1.Visible = this.radioButtonEnableAlarm.Visible = false;
			// With no RFID hardware the option is hidden, but it keeps its previous checked state,
			// and an administrator save still writes that state.
			if(context.HardwareConfiguration.RFID == null)
			    RadioButtonEnableBarcodeSerialsValidation.Visible = false;
			else
			{
			    this.RadioButtonEnableBarcodeSerialsValidation.Visible = true;
			    this.RadioButtonEnableBarcodeSerialsValidation.IsChecked = context.SoftwareConfiguration.ValidateRFIDSerials;
			}

			// Control display of cycle run count
			this.labelChipRunCount.Visible = this.fluidLabelChipRunCount.Visible = context.CurrentUser.IsTechnicalSupport;
			// Arguments map {0} to total, {1} to since-cleaning and {2} to since-purging, so
			// counts 10, 3 and 5 give "All: 10, Since sc: 5, Since pc: 3".
			this.labelChipRunCount.Text = String.Format("All: {0}, Since sc: {2}, Since pc: {1}", this.context.CurrentScriptRunCount, this.context.CurrentScriptRunCountSinceCleaning, this.context.CurrentScriptRunCountSincePurging);


			// Control display of instrument information

			// Serial number
			if ( String.IsNullOrEmpty( this.context.SoftwareConfiguration.SerialNumber ) == false )
				this.labelSerialNumber.Text = this.context.SoftwareConfiguration.SerialNumber;
			else
				this.labelSerialNumber.Text = "[Undefined]";

            // Software
            if (String.IsNullOrEmpty(this.context.SoftwareVersion) == false)
                this.labelSoftwareVersion.Text = this.context.SoftwareVersion;
            else
                this.labelSoftwareVersion.Text = "[Undefined]";

			// FW version
			if ( String.IsNullOrEmpty( this.context.FirmwareVersion ) == false )
				this.labelFirmwareVersion.Text = this.context.FirmwareVersion;
			else
				this.labelFirmwareVersion.Text = "[Undefined]";

			// Chip supported
			if ( this.context.HardwareConfiguration.SupportedChips.Count == 0 )
				this.labelChipSupported.Text = "[Undefined/All]";
			else
			{
				// Joins the chip names with ", "; for example, ["A", "B"] becomes "A, B", with no
				// separator before the first name.
				string chips = "";
				foreach ( string supportedChip in this.context.HardwareConfiguration.SupportedChips )
				{
					if ( chips.Length > 0 )
						chips += ", ";
					chips += supportedChip;
				}

				this.labelChipSupported.Text = chips;
			}

			// Last system check date
			if ( String.IsNullOrEmpty( this.context.LastSelfCalDate ) == false )
				this.labelSelfCalDate.Text = DateTime.Parse(this.context.LastSelfCalDate).ToLongDateString();
			else
				this.labelSelfCalDate.Text = "[Undefined]";
		}

		/// <summary>
		/// Releases the components container only on an explicit dispose, and when one was created,
		/// then lets the base class clean up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.radioButtonEnableFullLogging = new MobileUI.FluidRadioButton();
            this.radioButtonEnableAlarm = new MobileUI.FluidRadioButton();
            this.radioButtonEnableBarcode = new MobileUI.FluidRadioButton();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.fluidLabel5 = new MobileUI.FluidLabel();
            this.fluidLabel6 = new MobileUI.FluidLabel();
            this.fluidLabel7 = new MobileUI.FluidLabel();
            this.labelSoftwareVersion = new MobileUI.FluidLabel();
            this.labelFirmwareVersion = new MobileUI.FluidLabel();
            this.labelChipSupported = new MobileUI.FluidLabel();
            this.labelSerialNumber = new MobileUI.FluidLabel();
            this.saveButton = new MobileUI.FluidButton();
            this.backButton = new MobileUI.FluidButton();
            this.labelChipRunCount = new MobileUI.FluidLabel();
            this.fluidLabelChipRunCount = new MobileUI.FluidLabel();
            this.RadioButtonEnableBarcodeSerialsValidation = new MobileUI.FluidRadioButton();
            this.fluidLabelSelfCalDate = new MobileUI.FluidLabel();
            this.labelSelfCalDate = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // radioButtonEnableFullLogging
            // 
            this.radioButtonEnableFullLogging.BackColor = System.Drawing.Color.White;
            this.radioButtonEnableFullLogging.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonEnableFullLogging.Group = null;
            this.radioButtonEnableFullLogging.IsChecked = false;
            this.radioButtonEnableFullLogging.Location = new System.Drawing.Point(24, 36);
            this.radioButtonEnableFullLogging.Name = "radioButtonEnableFullLogging";
            this.radioButtonEnableFullLogging.Size = new System.Drawing.Size(341, 40);
            this.radioButtonEnableFullLogging.TabIndex = 0;
            this.radioButtonEnableFullLogging.Text = "Enable Full Logging for this Session";
            this.radioButtonEnableFullLogging.Value = null;
            // 
            // radioButtonEnableAlarm
            // 
            this.radioButtonEnableAlarm.BackColor = System.Drawing.Color.White;
            this.radioButtonEnableAlarm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonEnableAlarm.Group = null;
            this.radioButtonEnableAlarm.IsChecked = false;
            this.radioButtonEnableAlarm.Location = new System.Drawing.Point(368, 128);
            this.radioButtonEnableAlarm.Name = "radioButtonEnableAlarm";
            this.radioButtonEnableAlarm.Size = new System.Drawing.Size(263, 40);
            this.radioButtonEnableAlarm.TabIndex = 2;
            this.radioButtonEnableAlarm.Text = "Enable Alarm Buzzer";
            this.radioButtonEnableAlarm.Value = null;
            // 
            // radioButtonEnableBarcode
            // 
            this.radioButtonEnableBarcode.BackColor = System.Drawing.Color.White;
            this.radioButtonEnableBarcode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.radioButtonEnableBarcode.Group = null;
            this.radioButtonEnableBarcode.IsChecked = false;
            this.radioButtonEnableBarcode.Location = new System.Drawing.Point(24, 128);
            this.radioButtonEnableBarcode.Name = "radioButtonEnableBarcode";
            this.radioButtonEnableBarcode.Size = new System.Drawing.Size(341, 40);
            this.radioButtonEnableBarcode.TabIndex = 3;
            this.radioButtonEnableBarcode.Text = "Enable Barcode";
            this.radioButtonEnableBarcode.Value = null;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.IsRemind = false;
            this.fluidLabel1.Location = new System.Drawing.Point(13, 3);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(163, 27);
            this.fluidLabel1.TabIndex = 4;
            this.fluidLabel1.Text = "Settings";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.IsRemind = false;
            this.fluidLabel2.Location = new System.Drawing.Point(13, 165);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(277, 30);
            this.fluidLabel2.TabIndex = 4;
            this.fluidLabel2.Text = "Instrument Information";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel3
            // 
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.IsError = false;
            this.fluidLabel3.IsRemind = false;
            this.fluidLabel3.Location = new System.Drawing.Point(24, 201);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(181, 23);
            this.fluidLabel3.TabIndex = 4;
            this.fluidLabel3.Text = "Serial Number:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel5
            // 
            this.fluidLabel5.BackColor = System.Drawing.Color.White;
            this.fluidLabel5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel5.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel5.IsError = false;
            this.fluidLabel5.IsRemind = false;
            this.fluidLabel5.Location = new System.Drawing.Point(24, 230);
            this.fluidLabel5.Name = "fluidLabel5";
            this.fluidLabel5.Size = new System.Drawing.Size(181, 23);
            this.fluidLabel5.TabIndex = 4;
            this.fluidLabel5.Text = "Chip supported:";
            this.fluidLabel5.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel6
            // 
            this.fluidLabel6.BackColor = System.Drawing.Color.White;
            this.fluidLabel6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel6.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel6.IsError = false;
            this.fluidLabel6.IsRemind = false;
            this.fluidLabel6.Location = new System.Drawing.Point(24, 259);
            this.fluidLabel6.Name = "fluidLabel6";
            this.fluidLabel6.Size = new System.Drawing.Size(181, 23);
            this.fluidLabel6.TabIndex = 4;
            this.fluidLabel6.Text = "Firmware Version:";
            this.fluidLabel6.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabel7
            // 
            this.fluidLabel7.BackColor = System.Drawing.Color.White;
            this.fluidLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel7.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel7.IsError = false;
            this.fluidLabel7.IsRemind = false;
            this.fluidLabel7.Location = new System.Drawing.Point(24, 288);
            this.fluidLabel7.Name = "fluidLabel7";
            this.fluidLabel7.Size = new System.Drawing.Size(181, 23);
            this.fluidLabel7.TabIndex = 4;
            this.fluidLabel7.Text = "Software Version:";
            this.fluidLabel7.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelSoftwareVersion
            // 
            this.labelSoftwareVersion.BackColor = System.Drawing.Color.White;
            this.labelSoftwareVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelSoftwareVersion.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelSoftwareVersion.IsError = false;
            this.labelSoftwareVersion.IsRemind = false;
            this.labelSoftwareVersion.Location = new System.Drawing.Point(233, 288);
            this.labelSoftwareVersion.Name = "labelSoftwareVersion";
            this.labelSoftwareVersion.Size = new System.Drawing.Size(398, 23);
            this.labelSoftwareVersion.TabIndex = 4;
            this.labelSoftwareVersion.Text = "1.0";
            this.labelSoftwareVersion.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelFirmwareVersion
            // 
            this.labelFirmwareVersion.BackColor = System.Drawing.Color.White;
            this.labelFirmwareVersion.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelFirmwareVersion.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelFirmwareVersion.IsError = false;
            this.labelFirmwareVersion.IsRemind = false;
            this.labelFirmwareVersion.Location = new System.Drawing.Point(233, 259);
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.Size = new System.Drawing.Size(398, 23);
            this.labelFirmwareVersion.TabIndex = 4;
            this.labelFirmwareVersion.Text = "1.0";
            this.labelFirmwareVersion.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelChipSupported
            // 
            this.labelChipSupported.BackColor = System.Drawing.Color.White;
            this.labelChipSupported.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelChipSupported.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelChipSupported.IsError = false;
            this.labelChipSupported.IsRemind = false;
            this.labelChipSupported.Location = new System.Drawing.Point(233, 230);
            this.labelChipSupported.Name = "labelChipSupported";
            this.labelChipSupported.Size = new System.Drawing.Size(398, 23);
            this.labelChipSupported.TabIndex = 4;
            this.labelChipSupported.Text = "[Undefined]";
            this.labelChipSupported.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.BackColor = System.Drawing.Color.White;
            this.labelSerialNumber.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelSerialNumber.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelSerialNumber.IsError = false;
            this.labelSerialNumber.IsRemind = false;
            this.labelSerialNumber.Location = new System.Drawing.Point(233, 201);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(398, 23);
            this.labelSerialNumber.TabIndex = 4;
            this.labelSerialNumber.Text = "[Undefined]";
            this.labelSerialNumber.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // saveButton
            // 
            this.saveButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(467, 377);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(170, 100);
            this.saveButton.TabIndex = 6;
            this.saveButton.Text = "SAVE";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // backButton
            // 
            this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.backButton.Location = new System.Drawing.Point(5, 377);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(200, 100);
            this.backButton.TabIndex = 5;
            this.backButton.Text = "CANCEL";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // labelChipRunCount
            // 
            this.labelChipRunCount.BackColor = System.Drawing.Color.White;
            this.labelChipRunCount.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelChipRunCount.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelChipRunCount.IsError = false;
            this.labelChipRunCount.IsRemind = false;
            this.labelChipRunCount.Location = new System.Drawing.Point(233, 346);
            this.labelChipRunCount.Name = "labelChipRunCount";
            this.labelChipRunCount.Size = new System.Drawing.Size(398, 23);
            this.labelChipRunCount.TabIndex = 8;
            this.labelChipRunCount.Text = "0";
            this.labelChipRunCount.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // fluidLabelChipRunCount
            // 
            this.fluidLabelChipRunCount.BackColor = System.Drawing.Color.White;
            this.fluidLabelChipRunCount.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabelChipRunCount.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabelChipRunCount.IsError = false;
            this.fluidLabelChipRunCount.IsRemind = false;
            this.fluidLabelChipRunCount.Location = new System.Drawing.Point(24, 346);
            this.fluidLabelChipRunCount.Name = "fluidLabelChipRunCount";
            this.fluidLabelChipRunCount.Size = new System.Drawing.Size(181, 23);
            this.fluidLabelChipRunCount.TabIndex = 7;
            this.fluidLabelChipRunCount.Text = "Script Run Count:";
            this.fluidLabelChipRunCount.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // RadioButtonEnableBarcodeSerialsValidation
            // 
            this.RadioButtonEnableBarcodeSerialsValidation.BackColor = System.Drawing.Color.White;
            this.RadioButtonEnableBarcodeSerialsValidation.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.RadioButtonEnableBarcodeSerialsValidation.Group = null;
            this.RadioButtonEnableBarcodeSerialsValidation.IsChecked = false;
            this.RadioButtonEnableBarcodeSerialsValidation.Location = new System.Drawing.Point(24, 82);
            this.RadioButtonEnableBarcodeSerialsValidation.Name = "RadioButtonEnableBarcodeSerialsValidation";
            this.RadioButtonEnableBarcodeSerialsValidation.Size = new System.Drawing.Size(597, 40);
            this.RadioButtonEnableBarcodeSerialsValidation.TabIndex = 9;
            this.RadioButtonEnableBarcodeSerialsValidation.Text = "Enable Validation for RFID Serials";
            this.RadioButtonEnableBarcodeSerialsValidation.Value = null;
            // 
            // fluidLabelSelfCalDate
            // 
            this.fluidLabelSelfCalDate.BackColor = System.Drawing.Color.White;
            this.fluidLabelSelfCalDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabelSelfCalDate.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabelSelfCalDate.IsError = false;
            this.fluidLabelSelfCalDate.IsRemind = false;
            this.fluidLabelSelfCalDate.Location = new System.Drawing.Point(24, 317);
            this.fluidLabelSelfCalDate.Name = "fluidLabelSelfCalDate";
            this.fluidLabelSelfCalDate.Size = new System.Drawing.Size(203, 23);
            this.fluidLabelSelfCalDate.TabIndex = 10;
            this.fluidLabelSelfCalDate.Text = "Last System Check:";
            this.fluidLabelSelfCalDate.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelSelfCalDate
            // 
            this.labelSelfCalDate.BackColor = System.Drawing.Color.White;
            this.labelSelfCalDate.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelSelfCalDate.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelSelfCalDate.IsError = false;
            this.labelSelfCalDate.IsRemind = false;
            this.labelSelfCalDate.Location = new System.Drawing.Point(233, 317);
            this.labelSelfCalDate.Name = "labelSelfCalDate";
            this.labelSelfCalDate.Size = new System.Drawing.Size(398, 23);
            this.labelSelfCalDate.TabIndex = 11;
            this.labelSelfCalDate.Text = "[Undefined]";
            this.labelSelfCalDate.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // SettingScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.labelSelfCalDate);
            this.Controls.Add(this.fluidLabelSelfCalDate);
            this.Controls.Add(this.RadioButtonEnableBarcodeSerialsValidation);
            this.Controls.Add(this.labelChipRunCount);
            this.Controls.Add(this.fluidLabelChipRunCount);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.labelChipSupported);
            this.Controls.Add(this.labelFirmwareVersion);
            this.Controls.Add(this.labelSoftwareVersion);
            this.Controls.Add(this.fluidLabel7);
            this.Controls.Add(this.fluidLabel6);
            this.Controls.Add(this.fluidLabel5);
            this.Controls.Add(this.fluidLabel3);
            this.Controls.Add(this.fluidLabel2);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.radioButtonEnableBarcode);
            this.Controls.Add(this.radioButtonEnableAlarm);
            this.Controls.Add(this.radioButtonEnableFullLogging);
            this.Name = "SettingScreen";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
