/*
 * Asks the user to confirm running the script currently held by context, showing its name and
 * description. Run shows a "starting" message and queues LoadScript; Cancel queues Cancel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MobileUI;
using System.ComponentModel;

namespace IFCApplication
{
    /// <summary>
    /// GUI Control - Run script confirmation Screen
    /// Controls: two buttons, four labels
    /// </summary>
    public class RunScriptConfirmScreen : HalfScreenControl
    {
        /// <summary>
        /// Run button
        /// </summary>
        private FluidButton runButton;

        /// <summary>
        /// Cancel button
        /// </summary>
        private FluidButton cancelButton;

        private FluidLabel fluidLabel1;
        private FluidLabel labelScriptName;
        private FluidLabel labelDescription;
        private FluidLabel startingLabel;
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
            this.runButton = new MobileUI.FluidButton();
            this.cancelButton = new MobileUI.FluidButton();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.labelScriptName = new MobileUI.FluidLabel();
            this.labelDescription = new MobileUI.FluidLabel();
            this.startingLabel = new MobileUI.FluidLabel();
            this.SuspendLayout();
            // 
            // runButton
            // 
            this.runButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.runButton.Location = new System.Drawing.Point(350, 295);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(250, 100);
            this.runButton.TabIndex = 2;
            this.runButton.Text = "Run Script";
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.cancelButton.Location = new System.Drawing.Point(41, 295);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(250, 100);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(4, 4);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(633, 41);
            this.fluidLabel1.TabIndex = 4;
            this.fluidLabel1.Text = "The following script was selected:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelScriptName
            // 
            this.labelScriptName.BackColor = System.Drawing.Color.White;
            this.labelScriptName.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
            this.labelScriptName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelScriptName.IsError = false;
            this.labelScriptName.Location = new System.Drawing.Point(3, 51);
            this.labelScriptName.Name = "labelScriptName";
            this.labelScriptName.Size = new System.Drawing.Size(633, 56);
            this.labelScriptName.TabIndex = 5;
            this.labelScriptName.Text = "?";
            this.labelScriptName.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // labelDescription
            // 
            this.labelDescription.BackColor = System.Drawing.Color.White;
            this.labelDescription.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.labelDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelDescription.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.labelDescription.IsError = false;
            this.labelDescription.Location = new System.Drawing.Point(3, 113);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(633, 96);
            this.labelDescription.TabIndex = 5;
            this.labelDescription.VerticalAlignment = System.Drawing.StringAlignment.Near;
            // 
            // startingLabel
            // 
            this.startingLabel.BackColor = System.Drawing.Color.White;
            this.startingLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.startingLabel.HorizontalAlignment = System.Drawing.StringAlignment.Center;
            this.startingLabel.IsError = false;
            this.startingLabel.Location = new System.Drawing.Point(7, 228);
            this.startingLabel.Name = "startingLabel";
            this.startingLabel.Size = new System.Drawing.Size(633, 41);
            this.startingLabel.TabIndex = 4;
            this.startingLabel.Text = "Starting script, please wait a few seconds...";
            this.startingLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            this.startingLabel.Visible = false;
            // 
            // RunScriptConfirmScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelScriptName);
            this.Controls.Add(this.startingLabel);
            this.Controls.Add(this.fluidLabel1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.runButton);
            this.Name = "RunScriptConfirmScreen";
            this.ResumeLayout(false);

        }
        #endregion

        public RunScriptConfirmScreen() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Code to execute when the screen is shown
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            // Hides the starting message, which may still be visible from a previous Run click.
            startingLabel.Visible = false;
            if (context.CurrentScript != null)
            {
                labelScriptName.Text = context.CurrentScript.Name;
                // A null or empty description becomes an empty label.
                labelDescription.Text = string.IsNullOrEmpty(context.CurrentScript.Description) ? "" : context.CurrentScript.Description;
            }
            else
            {
                labelScriptName.Text = "[No script]";
                labelDescription.Text = "";
            }
        }

        /// <summary>
        /// Process the click event on the run button
        /// </summary>
        private void runButton_Click(object sender, EventArgs e)
        {
            // With no script selected, Run does nothing.
            if (context.CurrentScript != null)
            {
                // Show the message to indicate that the script is about to start
                startingLabel.Visible = true;
                // Processes pending window messages so the starting label can paint before the
                // event is queued.
                Application.DoEvents();
                context.Executor.QueueEvent(GUIEvents.LoadScript);
            }
        }

        /// <summary>
        /// Process the click event on the cancel button
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Queued unconditionally, even when no script is selected.
            context.Executor.QueueEvent(GUIEvents.Cancel);
        }
    }
}
