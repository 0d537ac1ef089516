using System.CodeDom;
using System.Windows.Forms;
using IFCApplication.Native;
using IFCApplication.Windows;
using IFCApplication;
namespace IFCApplication
{
	/// <summary>
	/// This is a configuration screen which provides an interface
	/// to set a DHCP and Static IP Address.
	/// 
	/// Constructor() -
	///		Creates and sets show/hide properties for required controls.
	///		Loads the DHCP adapter if any.
	/// UpdateScreen() -
	///		Public interface to update the screen with given information.
	///		Updates the values for DHCP and Static IP based on the adapter. 
	/// UpdateDHCP() -
	///		Hides and Shows the appropriate controls depending on whether
	///		DHCP is enabled
	///	</summary>
	public class NetworkConfigurationScreen: FullScreenControl
	{
		/// <summary>
		/// Sets control visibility and loads the DHCP adapter, if any.
		/// </summary>
		public NetworkConfigurationScreen()
		{}
		
		public override void UpdateScreen(bool forceUpdate)
		{}
		
		/// <summary>
		/// Shows or hides controls depending on whether DHCP is enabled.
		/// </summary>
		public void UpdateDHCP()
		{}
		protected override void Dispose(bool disposing)
		{}
	}
}
