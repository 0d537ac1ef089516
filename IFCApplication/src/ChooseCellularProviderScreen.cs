/*
 * Shows a half-screen grid of cellular providers and turns the choice into a state-machine event.
 * ShowScreen fills the paged list with one CellularProviderInfo per value of the CellularProviders
 * enum, each paired with what the mail sender formats for an empty number. The list paints its
 * cells through DrawItem. A tap stores the provider in the shared context and queues Acknowledge;
 * CANCEL queues Cancel.
 */
using System;
using System.Drawing;
using MobileUI;

namespace IFCApplication
{
  /// <summary>
  /// Lists the cellular providers for a text notification: a tap sets
  /// context["EditCellularProvider"] and acknowledges; CANCEL goes back.
  /// </summary>
  public class ChooseCellularProviderScreen : HalfScreenControl, IItemDraw
  {
    private FluidLabel labelMessage;
    private FluidPagedList providerList;
    private FluidButton backButton;
    private StringFormat formatting;

    public ChooseCellularProviderScreen()
    {
      InitializeComponent();

      formatting = new StringFormat();
      formatting.Alignment = StringAlignment.Near;
      formatting.LineAlignment = StringAlignment.Center;
      // Makes this screen the list's drawer, so every cell is painted by DrawItem below.
      providerList.Drawer = this;
      providerList.ItemClicked += new ItemClickEventHandler(providerList_ItemClicked);
    }

    private void InitializeComponent()
    {
      this.labelMessage = new MobileUI.FluidLabel();
      this.providerList = new MobileUI.FluidPagedList();
      this.backButton = new MobileUI.FluidButton();
      this.SuspendLayout();
      this.labelMessage.BackColor = System.Drawing.Color.White;
      this.labelMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.labelMessage.HorizontalAlignment = System.Drawing.StringAlignment.Near;
      this.labelMessage.VerticalAlignment = System.Drawing.StringAlignment.Center;
      this.labelMessage.Location = new System.Drawing.Point(3, 3);
      this.labelMessage.Size = new System.Drawing.Size(634, 31);
      this.labelMessage.Text = "Select the cellular provider of the phone number";
      this.providerList.BackColor = System.Drawing.Color.FromArgb(0, 88, 164);
      this.providerList.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
      this.providerList.GridSize = new System.Drawing.Size(2, 4);
      this.providerList.Location = new System.Drawing.Point(0, 37);
      this.providerList.Size = new System.Drawing.Size(640, 259);
      this.providerList.Spacer = 4;
      this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
      this.backButton.Location = new System.Drawing.Point(3, 302);
      this.backButton.Size = new System.Drawing.Size(200, 100);
      this.backButton.Text = "CANCEL";
      this.backButton.Click += new System.EventHandler(this.backButton_Click);
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.labelMessage);
      this.Controls.Add(this.providerList);
      this.Controls.Add(this.backButton);
      this.Name = "ChooseCellularProviderScreen";
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Each provider with the suffix the mail sender gives its numbers.
    /// </summary>
    public override void ShowScreen()
    {
      base.ShowScreen();
      // Cleared first so that showing the screen again does not list each provider twice.
      providerList.Items.Clear();
      foreach (CellularProviders provider in Enum.GetValues(typeof(CellularProviders)))
        providerList.Items.Add(new CellularProviderInfo(provider, context.MailSender.FormatSMSAddress("", provider)));
      providerList.UpdateItems();
    }

    void providerList_ItemClicked(object sender, ItemClickArgs args)
    {
      // Stored before the event is queued: the Acknowledge transition reads it.
      context["EditCellularProvider"] = ((CellularProviderInfo)args.Data).Provider;
      context.Executor.QueueEvent(GUIEvents.Acknowledge);
    }

    private void backButton_Click(object sender, EventArgs e)
    {
      context.Executor.QueueEvent(GUIEvents.Cancel);
    }

    public void DrawItem(Graphics g, int width, int height, object data)
    {
      // Items of another type are skipped and their cells left blank.
      CellularProviderInfo info = data as CellularProviderInfo;
      if (info != null)
      {
        Resources.DrawScaledGraphicalItem(GraphicalItemType.ListItemSelectable, 0, g, new Rectangle(0, 0, width, height));
        // The cell is split into halves, name on top and gray suffix below, each inset 12 pixels
        // at the sides: with height 60 the name fills y 4 to 30 and the suffix y 30 to 56.
        Resources.DrawString(this, g, info.Provider.ToString(), providerList.Font, Resources.Brush(Resources.BrushNames.Black), new RectangleF(12, 4, width - 24, height / 2 - 4), formatting);
        Resources.DrawString(this, g, info.EmailSuffix, providerList.Font, Resources.Brush(Resources.BrushNames.Gray1), new RectangleF(12, height / 2, width - 24, height / 2 - 4), formatting);
      }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }

  /// <summary>
  /// Pairs a cellular provider with its e-mail suffix for text notifications.
  /// </summary>
  public class CellularProviderInfo
  {
    CellularProviders provider;
    string emailSuffix;

    public CellularProviderInfo(CellularProviders provider, string emailSuffix)
    {
      this.provider = provider;
      this.emailSuffix = emailSuffix;
    }

    public CellularProviders Provider { get { return provider; } }
    public string EmailSuffix { get { return emailSuffix; } }
  }
}
