/*
 * A half-screen wizard step tells the user to take out, clean and refit the interface plate. Done
 * is enabled only while the context reports the plate as in, and this is checked again on show and
 * on every update. Done resets the run count since cleaning, saves the registry, logs the cleaning
 * and advances the wizard. Cancel appends a Cancel GUI event.
 */
namespace IFCApplication
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using IFCInterface;
    using MobileUI;
    using Logger;
    using StateMachine;


    public class InterfacePlateCleaningInstructionScreen : HalfScreenControl
    {
        #region Private Data Members
        private System.ComponentModel.IContainer components;
        private FluidLabel fluidLabel1;
        private FluidLabel labelCleaning;
        private FluidButton cancelButton;
        private FluidButton doneButton;
        #endregion

        #region Ctor, Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          this.fluidLabel1 = new MobileUI.FluidLabel();
          this.labelCleaning = new MobileUI.FluidLabel();
          this.cancelButton = new MobileUI.FluidButton();
          this.doneButton = new MobileUI.FluidButton();
          this.SuspendLayout();
          // 
          // fluidLabel1
          // 
          this.fluidLabel1.BackColor = System.Drawing.Color.White;
          this.fluidLabel1.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
          this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Center;
          this.fluidLabel1.IsError = false;
          this.fluidLabel1.Location = new System.Drawing.Point(0, 8);
          this.fluidLabel1.Name = "fluidLabel1";
          this.fluidLabel1.Size = new System.Drawing.Size(640, 44);
          this.fluidLabel1.TabIndex = 5;
          this.fluidLabel1.Text = "Interface Plate Cleaning Instructions";
          this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Near;
          // 
          // labelCleaning
          // 
          this.labelCleaning.BackColor = System.Drawing.Color.White;
          this.labelCleaning.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
          this.labelCleaning.HorizontalAlignment = System.Drawing.StringAlignment.Near;
          this.labelCleaning.IsError = false;
          this.labelCleaning.Location = new System.Drawing.Point(82, 81);
          this.labelCleaning.Name = "labelCleaning";
          this.labelCleaning.Size = new System.Drawing.Size(463, 172);
          this.labelCleaning.TabIndex = 6;
          this.labelCleaning.Text = "Take out the interface plate, clean it and put it back. Press \'Done\' when finishe" +
              "d";
          this.labelCleaning.VerticalAlignment = System.Drawing.StringAlignment.Near;
          // 
          // cancelButton
          // 
          this.cancelButton.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
          this.cancelButton.Location = new System.Drawing.Point(3, 287);
          this.cancelButton.Name = "cancelButton";
          this.cancelButton.Size = new System.Drawing.Size(196, 110);
          this.cancelButton.TabIndex = 3;
          this.cancelButton.Text = "CANCEL";
          this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
          // 
          // doneButton
          // 
          this.doneButton.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold);
          this.doneButton.Location = new System.Drawing.Point(392, 287);
          this.doneButton.Name = "doneButton";
          this.doneButton.Size = new System.Drawing.Size(245, 110);
          this.doneButton.TabIndex = 4;
          this.doneButton.Text = "DONE";
          this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
          // 
          // InterfacePlateCleaningInstructionScreen
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
          this.Controls.Add(this.fluidLabel1);
          this.Controls.Add(this.labelCleaning);
          this.Controls.Add(this.cancelButton);
          this.Controls.Add(this.doneButton);
          this.Name = "InterfacePlateCleaningInstructionScreen";
          this.ResumeLayout(false);

        }
        public InterfacePlateCleaningInstructionScreen()
        {
            InitializeComponent();
        }
        #endregion

        public override void ShowScreen()
        {
          base.ShowScreen();

          // A plate that is out keeps Done disabled until a later update finds it back in.
          doneButton.Enabled = context.IsInterfacePlateIn;
        }
        public override void UpdateScreen(bool isSwitching)
        {
          base.UpdateScreen(isSwitching);

          doneButton.Enabled = context.IsInterfacePlateIn;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            context.GUI.AppendEvent(GUIEvents.Cancel);
        }

        private void doneButton_Click(object sender, EventArgs e)
        {
          // The counter is reset before SaveRegistry, so the saved state already holds zero.
          context.CurrentScriptRunCountSinceCleaning = 0;
          RootForm.SaveRegistry();
          Log.Append(LogEventLevel.Normal, "Interface plate cleaned");
          // Advancing comes last, after the reset is saved and logged.
          context.GUI.AppendEvent(GUIEvents.WizardNextStep);
        }

    }
}
