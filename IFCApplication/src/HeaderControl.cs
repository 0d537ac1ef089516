/*
 * Exposes two switches on the header control built in its designer file. IsPlateIn shows or hides
 * the chip cover image, and IsBusy starts or stops the square progress animation.
 */
using System.Windows.Forms;

namespace IFCApplication
{
    public partial class HeaderControl : UserControl
    {
        public bool IsPlateIn
        {
            get
            {
                return this.panelChipWhiteCover.Visible;
            }
            set
            {
                this.panelChipWhiteCover.Visible = value;
            }
        }

        public bool IsBusy
        {
            get
            {
                return this.fluidSquareProgress1.IsProgressRunning;
            }
            set
            {
                // Calls StartProgress or StopProgress only when the state really changes, so
                // setting the same value twice does nothing.
                if (value && !this.fluidSquareProgress1.IsProgressRunning) this.fluidSquareProgress1.StartProgress();
                else if (!value && this.fluidSquareProgress1.IsProgressRunning) this.fluidSquareProgress1.StopProgress();
            }
        }

        public HeaderControl()
        {
            // Must run before either property is used, since both read controls it creates.
            InitializeComponent();
        }
    }
}
