/*
 * Shows the outcome of an update or log export on a 640x480 screen. A caller adds this control to
 * a parent form and calls ShowMessage with an UpdateResult, and the matching case rewrites both
 * labels and sets whether the BACK button is visible. Pressing BACK removes the control from its
 * parent, uncovering whatever the parent shows beneath it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobileUI;

namespace IFCBootLoader {
    public partial class UpdateResultControl : UserControl {
        public UpdateResultControl() {
            InitializeComponent();
        }

        /// <summary>
        /// A value with no matching case leaves the labels and button as they were, so the designer
        /// defaults or the previous message stay on screen.
        /// </summary>
        public void ShowMessage(UpdateResult result) {
           switch(result) {
              case UpdateResult.FirmwareError:
                  resultLabel.Text = "There was an error while updating the firmware";
                  nextStepLabel.Text = "Press BACK to try again or reboot and try again" + 
                                       "\nIf rebooting the instrument does not fix the problem, please contact Pelmemex technical support";
                   okButton.Visible = true;
                   break;
              case UpdateResult.SoftwareError:
                  resultLabel.Text = "There was an error while updating the software" ;
                  nextStepLabel.Text = "Press BACK to try again or reboot and try again" +
                                       "\nIf rebooting the instrument does not fix the problem, please contact Pelmemex technical support";
                    okButton.Visible = true;
                 break;
              // The button is hidden only in this case, so after a full update the user's only way
              // forward is a reboot.
              case UpdateResult.SuccessAll:
                  resultLabel.Text = "The instrument was successfully updated" ;
                  nextStepLabel.Text = "Please remove the USB Key and reboot the instrument to complete the update";
                  okButton.Visible = false;
                 break;
              case UpdateResult.SuccessFirmware:
                  resultLabel.Text = "The firmware was successfully updated" ;
                  nextStepLabel.Text = "Please remove the USB Key and reboot the instrument or go back to update again";
                  okButton.Visible = true;
                   break;
              case UpdateResult.SuccessSoftware:
                  resultLabel.Text = "The software was successfully updated" ;
                  nextStepLabel.Text = "Please remove the USB Key and reboot the instrument or go back to update again";
                  okButton.Visible = true;
                   break;
              case UpdateResult.SuccessExportLog:
                  resultLabel.Text = "The log file was successfully exported";
                  nextStepLabel.Text = "";
                  okButton.Visible = true;
                  break;
              // Precondition: the control must already be a direct child of a BootMainForm,
              // because its ErrorText is read through Parent before the retry hint is appended.
              case UpdateResult.ExportLogError:
                  resultLabel.Text = "Unable to export log";
                  nextStepLabel.Text = ((BootMainForm)this.Parent).ErrorText;
                  nextStepLabel.Text += "\nPress BACK to try again.";
                  okButton.Visible = true;
                  break;
           }
        }

        /// <summary>
        /// Detaching from Parent is the whole back action; this handler resets no other state.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
           this.Parent.Controls.Remove(this);
        }
    }

    public delegate void MethodInvoker();

    /// <summary>
    /// Each value selects one message set and button visibility in ShowMessage.
    /// </summary>
    public enum UpdateResult{
       FirmwareError,
       SoftwareError,
       SuccessAll, // success for both firmware and software (re-boot for updated version)
       SuccessFirmware, // this may or may not need software update
       SuccessSoftware, // this may or may not need firmware update
       SuccessExportLog,
       ExportLogError
    }
}
