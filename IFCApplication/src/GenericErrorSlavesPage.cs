/*
 * Shows an error reported for slave units and lets the user acknowledge it or eject them. When the
 * page is switched to, UpdateScreen reads a title, a description and an eject flag from context
 * entries. Missing entries fall back to a default title, an empty description and an OK button.
 * The click handler reads the same eject flag again, so the button's caption and its action agree
 * while that entry is unchanged. With the flag set, Eject goes by UDP to each listed slave, is
 * queued locally if the master is listed, and SlavesEject is appended. Otherwise Acknowledge is
 * appended.
 */
namespace IFCApplication
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using IFCInterface;
  using MobileUI;
  using StateMachine;


  public class GenericErrorSlavesPage : MasterModePage
  {
    #region Private Data Members
    private System.ComponentModel.IContainer components;
    private FluidButton okButton;
    private FluidLabel labelError;
    private FluidLabel labelDescription;
    #endregion

    #region Ctor, Dispose
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null) { components.Dispose(); }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.okButton = new MobileUI.FluidButton();
      this.labelError = new MobileUI.FluidLabel();
      this.labelDescription = new MobileUI.FluidLabel();
      this.SuspendLayout();
      // 
      // okButton
      // 
      this.okButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
      this.okButton.Location = new System.Drawing.Point(225, 222);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(207, 100);
      this.okButton.TabIndex = 31;
      this.okButton.Text = "OK";
      this.okButton.Click += new System.EventHandler(this.okButton_Click);
      // 
      // labelError
      // 
      this.labelError.BackColor = System.Drawing.Color.White;
      this.labelError.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
      this.labelError.HorizontalAlignment = System.Drawing.StringAlignment.Near;
      this.labelError.IsError = true;
      this.labelError.Location = new System.Drawing.Point(3, 3);
      this.labelError.Name = "labelError";
      this.labelError.Size = new System.Drawing.Size(634, 62);
      this.labelError.TabIndex = 30;
      this.labelError.Text = "There was an error";
      this.labelError.VerticalAlignment = System.Drawing.StringAlignment.Near;
      // 
      // labelDescription
      // 
      this.labelDescription.BackColor = System.Drawing.Color.White;
      this.labelDescription.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
      this.labelDescription.HorizontalAlignment = System.Drawing.StringAlignment.Near;
      this.labelDescription.IsError = false;
      this.labelDescription.Location = new System.Drawing.Point(3, 71);
      this.labelDescription.Name = "labelDescription";
      this.labelDescription.Size = new System.Drawing.Size(634, 145);
      this.labelDescription.TabIndex = 30;
      this.labelDescription.Text = "[No description]";
      this.labelDescription.VerticalAlignment = System.Drawing.StringAlignment.Near;
      // 
      // GenericErrorSlavesPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.labelDescription);
      this.Controls.Add(this.labelError);
      this.Name = "GenericErrorSlavesPage";
      this.Size = new System.Drawing.Size(640, 325);
      this.ResumeLayout(false);

    }
    public GenericErrorSlavesPage()
    {
      InitializeComponent();
    }
    #endregion


    public override void UpdateScreen(bool isSwitching)
    {
      base.UpdateScreen(isSwitching);

      // Texts are refreshed only when switching to the page; a plain update keeps whatever was set
      // last.
      if (isSwitching)
      {
        if (context["SlavesErrorTitle"] != null)
        {
          labelError.Text = (string)context["SlavesErrorTitle"];
        }
        else
        {
          labelError.Text = "There was an error";
        }
        if (context["SlavesErrorDescription"] != null)
        {
          labelDescription.Text = (string)context["SlavesErrorDescription"];
        }
        else
        {
          // A missing description clears the label rather than showing the "[No description]" text
          // set in InitializeComponent.
          labelDescription.Text = "";
        }
        // The null check comes first, so an absent entry gives OK instead of failing on the cast.
        if ((context["SlavesErrorShowEject"] != null) && ((bool)context["SlavesErrorShowEject"] == true))
        {
          okButton.Text = "EJECT";
        }
        else
        {
          okButton.Text = "OK";
        }
      }
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      if ((context["SlavesErrorShowEject"] != null) && ((bool)context["SlavesErrorShowEject"] == true))
      {
        List<SlaveIFC> l = (List<SlaveIFC>)context["SlavesErrorList"];
        foreach (SlaveIFC sifc in l)
        {
          // Each message is addressed from the master's own serial number to one slave's serial
          // number and asks it to queue Eject.
          UDPExecuteMessage uem = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, sifc.SerialNumber, "QueueEvent", IFCEvents.Eject);
          context.SendUDPRequestMessage(uem);
        }
        // This entry is cast without a null check, so it is expected to hold a bool whenever the
        // eject flag is set.
        bool e1 = (bool)context["SlavesErrorListIncludesMaster"];
        if (e1)
        {
          context.Executor.QueueEvent(IFCEvents.Eject);
        }
        context.GUI.AppendEvent(MasterGUIEvents.SlavesEject);
      }
      else
      {
        context.GUI.AppendEvent(MasterGUIEvents.Acknowledge);
      }
    }
  }
}
