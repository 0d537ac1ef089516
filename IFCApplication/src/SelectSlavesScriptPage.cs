/*
 * Master-mode page listing the scripts that can be sent to worker units. Scripts are filtered by
 * visibility and user role, by barcode prefix, and, when an RFID reader is configured, by the
 * chip's script index. ShowScreen rebuilds the list only when the script manager reports an
 * update, or when the barcode, user or index has changed since the last build. Choosing a script
 * sets CurrentScript and queues a selection event, which is skipped while the context is busy.
 * Eject broadcasts an eject request, ejects locally and notifies the GUI.
 */
using System;
using MobileUI;
using StateMachine;
using System.Drawing;

namespace IFCApplication
{
  public class SelectSlavesScriptPage : MasterModePage, IItemDraw
  {

    private StringFormat scriptNameFormat;

    /// <summary>
    /// These hold the inputs of the last list build, so ShowScreen can skip rebuilding when nothing
    /// has changed.
    /// </summary>
    string lastBarcode;
    User lastUser;
    int lastScriptIndex;
    private System.ComponentModel.IContainer components;
    private FluidButton backButton;
    private FluidButton ejectButton;
    private FluidLabel fluidLabel1;
    private FluidPagedList scriptList;

    public SelectSlavesScriptPage()
    {
      InitializeComponent();
      scriptNameFormat = new StringFormat();
      scriptNameFormat.Alignment = StringAlignment.Near;
      scriptNameFormat.LineAlignment = StringAlignment.Near;
      scriptList.Drawer = this;
      scriptList.ItemClicked += new ItemClickEventHandler(scriptList_ItemClicked);
    }

    private void scriptList_ItemClicked(object sender, ItemClickArgs e)
    {
      // If the system is busy, don't allow events to happen.
      if (context.IsBusy)
        return;

      context.CurrentScript = (e.Data as Script);
      context.Executor.QueueEvent(MasterGUIEvents.SlavesScriptSelected);
    }

    public void DrawItem(Graphics g, int width, int height, object data)
    {
      Script script = (data as Script);
      if (script != null)
      {
        Resources.DrawScaledGraphicalItem(GraphicalItemType.PanelDarkStrip, 0, g, new Rectangle(0, 0, width, height));
        Resources.DrawString(this, g, string.IsNullOrEmpty(script.Name) ? "[Unnamed]" : script.Name, scriptList.Font, Resources.Brush(Resources.BrushNames.Black), new RectangleF(30, 15, width - 54, 20), scriptNameFormat);
        // The description is drawn only on tiles at least 40 px high, in the space from y 35 down
        // to 5 px above the bottom edge.
        if (height >= 40 && !string.IsNullOrEmpty(script.Description))
        {
          Resources.DrawString(this, g, script.Description, scriptList.Font, Resources.Brush(Resources.BrushNames.LightBlue), new RectangleF(30, 35, width - 54, height - 40), scriptNameFormat);
        }
      }
    }

    public override void ShowScreen()
    {
      base.ShowScreen();
      // The index stays -1 without an RFID reader, where it plays no part in filtering.
      int pressureIndex = -1;

      if (context.HardwareConfiguration.RFID != null)
      {
        pressureIndex = context.CurrentChipStatus.ScriptIndex;
      }

      if (context.ScriptManager.WasUpdated || this.lastBarcode != context.CurrentBarcode || this.lastUser != context.CurrentUser || pressureIndex != this.lastScriptIndex)
      {
        scriptList.Items.Clear();
        foreach (Script script in context.ScriptManager.Scripts)
        {
          // Hidden scripts are listed only when the current user is technical support.
          if (!script.Hidden || context.CurrentUser.IsTechnicalSupport)
          {
            if (context.HardwareConfiguration.RFID == null)
            {
              if (string.IsNullOrEmpty(context.CurrentBarcode) || script.ChipPrefixes.Count == 0)
              {
                scriptList.Items.Add(script);
              }
              else
              {
                foreach (int prefix in script.ChipPrefixes)
                {
                  // Prefixes are matched as decimal text: prefix 12 lists the script for barcode
                  // "12345" but not for "21345".
                  if (context.CurrentBarcode.StartsWith(prefix.ToString()))
                  {
                    scriptList.Items.Add(script);
                    // The break stops a script with several matching prefixes from being added
                    // more than once.
                    break;
                  }
                }
              }
            }
            else
            {
              if (string.IsNullOrEmpty(context.CurrentBarcode) || script.ChipPrefixes.Count == 0)
              {
                // With RFID, a script is listed only if its DisplayOrder equals the chip's script
                // index; index 3 shows only scripts with DisplayOrder 3.
                if (script.DisplayOrder == pressureIndex)
                {
                  scriptList.Items.Add(script);
                }
              }
              else
              {
                foreach (int prefix in script.ChipPrefixes)
                {
                  if (context.CurrentBarcode.StartsWith(prefix.ToString()) && script.DisplayOrder == pressureIndex)
                  {
                    scriptList.Items.Add(script);
                    break;
                  }
                }
              }

            }
          }
        }
        scriptList.UpdateItems();
        // The flag is reset, so later shows skip the rebuild until scripts change or the barcode,
        // user or index differs.
        context.ScriptManager.WasUpdated = false;
        this.lastBarcode = context.CurrentBarcode;
        this.lastUser = context.CurrentUser;
        this.lastScriptIndex = pressureIndex;
      }
    }

    private void backButton_Click(object sender, EventArgs e)
    {
      // This goes to the GUI's event queue, not to the executor as a script selection does.
      context.GUI.AppendEvent(MasterGUIEvents.Cancel);
    }

    private void ejectButton_Click(object sender, EventArgs e)
    {
      // The message carries this unit's serial number and "*", and asks receivers to queue the
      // Eject event; it is sent twice before the local eject is queued.
      UDPExecuteMessage msg = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "QueueEvent", IFCEvents.Eject);
      context.SendUDPRequestMessage(msg);
      context.SendUDPRequestMessage(msg);
      context.Executor.QueueEvent(IFCEvents.Eject);
      context.GUI.AppendEvent(MasterGUIEvents.SlavesEject);
    }

    #region Component Designer generated code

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

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.backButton = new MobileUI.FluidButton();
      this.ejectButton = new MobileUI.FluidButton();
      this.fluidLabel1 = new MobileUI.FluidLabel();
      this.scriptList = new MobileUI.FluidPagedList();
      this.SuspendLayout();
      // 
      // backButton
      // 
      this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
      this.backButton.Location = new System.Drawing.Point(0, 235);
      this.backButton.Name = "backButton";
      this.backButton.Size = new System.Drawing.Size(207, 90);
      this.backButton.TabIndex = 32;
      this.backButton.Text = "<< BACK";
      this.backButton.Click += new System.EventHandler(this.backButton_Click);
      // 
      // ejectButton
      // 
      this.ejectButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
      this.ejectButton.Location = new System.Drawing.Point(234, 235);
      this.ejectButton.Name = "ejectButton";
      this.ejectButton.Size = new System.Drawing.Size(207, 90);
      this.ejectButton.TabIndex = 32;
      this.ejectButton.Text = "EJECT";
      this.ejectButton.Click += new System.EventHandler(this.ejectButton_Click);
      // 
      // fluidLabel1
      // 
      this.fluidLabel1.BackColor = System.Drawing.Color.White;
      this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
      this.fluidLabel1.IsError = false;
      this.fluidLabel1.Location = new System.Drawing.Point(0, -1);
      this.fluidLabel1.Name = "fluidLabel1";
      this.fluidLabel1.Size = new System.Drawing.Size(640, 27);
      this.fluidLabel1.TabIndex = 34;
      this.fluidLabel1.Text = "Select a script to run";
      this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
      // 
      // scriptList
      // 
      this.scriptList.BackColor = System.Drawing.Color.FromArgb(0, 88, 164);
      this.scriptList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.scriptList.GridSize = new System.Drawing.Size(2, 2);
      this.scriptList.Location = new System.Drawing.Point(0, 26);
      this.scriptList.Name = "scriptList";
      this.scriptList.Size = new System.Drawing.Size(640, 203);
      this.scriptList.Spacer = 4;
      this.scriptList.TabIndex = 33;
      // 
      // SelectSlavesScriptPage
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.fluidLabel1);
      this.Controls.Add(this.scriptList);
      this.Controls.Add(this.ejectButton);
      this.Controls.Add(this.backButton);
      this.Name = "SelectSlavesScriptPage";
      this.Size = new System.Drawing.Size(640, 325);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
