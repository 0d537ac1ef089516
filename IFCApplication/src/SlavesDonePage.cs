  /*
   * Shows the end-of-run page, whose layout depends on the string stored under
   * context["SlavesDonePageMode"]. In "EJECT" mode the page shows the done message from the
   * context and a single EJECT button, plus a hot-tray warning when the saved plate temperature
   * exceeds the heater's warning temperature. In any other mode it shows CLOSE and RUN MORE CHIPS.
   * The EJECT/CLOSE button sends a UDP request addressed to "*" and then queues the same IFC event
   * and a GUI event on the local executor.
   */
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using MobileUI;
  using IFCInterface;

  namespace IFCApplication
  {
    public class SlavesDonePage : MasterModePage
    {
      private System.ComponentModel.IContainer components;
      private MobileUI.FluidLabel labelRunStatus;
      private MobileUI.FluidButton fluidButtonEject;
      private MobileUI.FluidButton fluidButtonMore;
      private System.Windows.Forms.PictureBox pictureBoxHotWarnning;
      private MobileUI.FluidLabel fluidLabelHotWarnning;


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


      private void InitializeComponent()
      {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlavesDonePage));
        this.labelRunStatus = new MobileUI.FluidLabel();
        this.fluidButtonEject = new MobileUI.FluidButton();
        this.fluidButtonMore = new MobileUI.FluidButton();
        this.pictureBoxHotWarnning = new System.Windows.Forms.PictureBox();
        this.fluidLabelHotWarnning = new MobileUI.FluidLabel();
        this.SuspendLayout();
        // 
        // labelRunStatus
        // 
        this.labelRunStatus.BackColor = System.Drawing.Color.White;
        this.labelRunStatus.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
        this.labelRunStatus.HorizontalAlignment = System.Drawing.StringAlignment.Center;
        this.labelRunStatus.IsError = false;
        this.labelRunStatus.Location = new System.Drawing.Point(4, 0);
        this.labelRunStatus.Name = "labelRunStatus";
        this.labelRunStatus.Size = new System.Drawing.Size(633, 57);
        this.labelRunStatus.TabIndex = 8;
        this.labelRunStatus.Text = "Scripts completed";
        this.labelRunStatus.VerticalAlignment = System.Drawing.StringAlignment.Center;
        // 
        // fluidButtonEject
        // 
        this.fluidButtonEject.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
        this.fluidButtonEject.Location = new System.Drawing.Point(170, 63);
        this.fluidButtonEject.Name = "fluidButtonEject";
        this.fluidButtonEject.Size = new System.Drawing.Size(300, 100);
        this.fluidButtonEject.TabIndex = 7;
        this.fluidButtonEject.Text = "EJECT";
        this.fluidButtonEject.Click += new System.EventHandler(this.fluidButtonEject_Click);
        // 
        // fluidButtonMore
        // 
        this.fluidButtonMore.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold);
        this.fluidButtonMore.Location = new System.Drawing.Point(170, 169);
        this.fluidButtonMore.Name = "fluidButtonMore";
        this.fluidButtonMore.Size = new System.Drawing.Size(300, 100);
        this.fluidButtonMore.TabIndex = 7;
        this.fluidButtonMore.Text = "RUN MORE CHIPS";
        this.fluidButtonMore.Click += new System.EventHandler(this.fluidButtonMore_Click);
        // 
        // pictureBoxHotWarnning
        // 
        this.pictureBoxHotWarnning.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHotWarnning.Image")));
        this.pictureBoxHotWarnning.Location = new System.Drawing.Point(136, 274);
        this.pictureBoxHotWarnning.Name = "pictureBoxHotWarnning";
        this.pictureBoxHotWarnning.Size = new System.Drawing.Size(48, 48);
        this.pictureBoxHotWarnning.Visible = false;
        // 
        // fluidLabelHotWarnning
        // 
        this.fluidLabelHotWarnning.BackColor = System.Drawing.Color.White;
        this.fluidLabelHotWarnning.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
        this.fluidLabelHotWarnning.HorizontalAlignment = System.Drawing.StringAlignment.Center;
        this.fluidLabelHotWarnning.IsError = true;
        this.fluidLabelHotWarnning.Location = new System.Drawing.Point(190, 288);
        this.fluidLabelHotWarnning.Name = "fluidLabelHotWarnning";
        this.fluidLabelHotWarnning.Size = new System.Drawing.Size(292, 34);
        this.fluidLabelHotWarnning.TabIndex = 10;
        this.fluidLabelHotWarnning.Text = "Beware of hot surface of tray!";
        this.fluidLabelHotWarnning.VerticalAlignment = System.Drawing.StringAlignment.Near;
        this.fluidLabelHotWarnning.Visible = false;
        // 
        // SlavesDonePage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.pictureBoxHotWarnning);
        this.Controls.Add(this.fluidLabelHotWarnning);
        this.Controls.Add(this.labelRunStatus);
        this.Controls.Add(this.fluidButtonMore);
        this.Controls.Add(this.fluidButtonEject);
        this.Name = "SlavesDonePage";
        this.Size = new System.Drawing.Size(640, 325);
        this.ResumeLayout(false);

      }
      
      public SlavesDonePage()
      {
        InitializeComponent();
      }

      public override void UpdateScreen(bool isSwitching)
      {
        base.UpdateScreen(isSwitching);

        // The layout is rebuilt only when the page is being switched to, so later updates while it
        // is shown keep the same texts and visibility.
        if (isSwitching)
        {
          // The value is cast to string before comparing, so a null or any other text selects the
          // CLOSE layout, while a non-string value would throw.
          if ((string)context["SlavesDonePageMode"] == "EJECT")
          {
            labelRunStatus.Text = "Scripts completed";
            fluidButtonEject.Text = "EJECT";
            fluidButtonMore.Visible = false;
            if (context["SlavesDoneMessage"] != null)
            {
              labelRunStatus.Text = (string)context["SlavesDoneMessage"];
            }
            else
            {
              labelRunStatus.Text = "";
            }
            // Both warning controls are hidden first so that a warning from an earlier visit does
            // not linger when the temperature is now below the limit.
            pictureBoxHotWarnning.Visible = false;
            fluidLabelHotWarnning.Visible = false;
            // The heater null check short-circuits the unboxing, which needs a boxed decimal under
            // this key; for example, a stored 65m against a warning of 60 shows the warning.
            if (context.HardwareConfiguration.Heater != null && (decimal)context["SaveIFCStateAnilPlateTemperature"] > context.HardwareConfiguration.Heater.WarnningTemperature)
            {
              pictureBoxHotWarnning.Visible = true;
              fluidLabelHotWarnning.Visible = true;
            }
          }
          else
          {
            labelRunStatus.Text = "";
            fluidButtonEject.Text = "CLOSE";
            fluidButtonMore.Visible = true;
            pictureBoxHotWarnning.Visible = false;
            fluidLabelHotWarnning.Visible = false;
          }
        }
      }

      private void fluidButtonEject_Click(object sender, System.EventArgs e)
      {
        // The mode is read again at click time instead of being cached from UpdateScreen.
        if ((string)context["SlavesDonePageMode"] == "EJECT")
        {
          // Other units are told first, then this unit queues the hardware event before the GUI
          // event, so the executor sees Eject before SlavesEject.
          UDPExecuteMessage eject = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "QueueEvent", IFCEvents.Eject);
          context.SendUDPRequestMessage(eject);
          context.Executor.QueueEvent(IFCEvents.Eject);
          context.Executor.QueueEvent(MasterGUIEvents.SlavesEject);
        }
        else
        {
          UDPExecuteMessage close = new UDPExecuteMessage(context.SoftwareConfiguration.SerialNumber, "*", "QueueEvent", IFCEvents.Close);
          context.SendUDPRequestMessage(close);
          context.Executor.QueueEvent(IFCEvents.Close);
          context.Executor.QueueEvent(MasterGUIEvents.SlavesClose);
        }
      }

      private void fluidButtonMore_Click(object sender, System.EventArgs e)
      {
        // Unlike CLOSE, this sends no UDP message and queues no IFC Close; it queues only the GUI
        // transition.
        context.Executor.QueueEvent(MasterGUIEvents.SlavesClose);
      }
    }
  }
