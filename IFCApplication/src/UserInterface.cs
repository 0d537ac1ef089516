using System;
namespace IFCApplication
{
	#region Delegates
	/// <summary>
	/// Delegate to allow child threads to invoke methods on UI thread
	/// </summary>
	public delegate void MethodInvoker();
	#endregion
	/// <summary>
	/// Contract shared by screens; UpdateScreen has a plain form and a forced form.
	/// </summary>
	public interface IScreen
	{
		/// <summary>
		/// Called with the application context before the screen is used.
		/// </summary>
		void  Initialize(AppContext cntxt);
		void  ShowScreen();
		void  HideScreen();
		void  UpdateScreen();
		void  UpdateScreen(bool forceUpdate);
		void  DisableActionButtons();
		void  EnableActionButtons();
	}
}
