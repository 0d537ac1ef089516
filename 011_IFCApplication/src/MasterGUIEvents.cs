using GroupCommunication;
using InterfaceManager;
using ScriptEngine;
using StateMachine;
namespace IFCApplication
{
	public class IFCEvents
	{
		public IFCEvents()
		{}
	}
	public class GUIEvents
	{
		public GUIEvents()
		{}
	}
	/// <summary>
	/// Defines the events used by the IFCMasterInterface.  These are event
	/// handlers which are triggered during specific actions from the user.
	/// </summary>
	public class MasterGUIEvents
	{
		public MasterGUIEvents()
		{}
	}
}
