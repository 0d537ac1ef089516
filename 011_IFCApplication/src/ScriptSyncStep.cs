/*
 * A single class, ScriptSyncStep, whose only member is a parameterless constructor.
 */
namespace IFCApplication
{
	public class ScriptSyncStep
	{
		public ScriptSyncStep()
		{}
	}
}
