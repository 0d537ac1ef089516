/*
 * MasterIFC extends GroupMaster and adds only a parameterless constructor.
 */
using GroupCommunication;
using Logger;
using ScriptEngine;
using StateMachine;
namespace IFCApplication
{
	public class MasterIFC: GroupMaster
	{
		public MasterIFC()
		{}
	}
}
