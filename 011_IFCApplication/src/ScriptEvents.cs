/*
 * A single class, ScriptEvents, whose only member is a parameterless constructor.
 */
namespace IFCApplication
{
	public class ScriptEvents
	{
		public ScriptEvents()
		{}
	}
}
