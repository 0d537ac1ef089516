using System.CodeDom;
using System.Windows.Forms;
namespace IFCApplication
{
	/// <summary>
	/// This class provides two properties, IsPlateIn and 
	/// IsBusy, to set the icon on the Header.
	/// </summary>
	public class HeaderControl: System.Windows.Forms.UserControl
	{			
		public bool IsPlateIn
		{set
			{}
		}
		public bool IsBusy
		{set
			{}
		}
		protected override void Dispose(bool disposing)
		{}
	}
}
