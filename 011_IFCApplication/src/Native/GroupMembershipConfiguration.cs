/*
 * Holds a single class whose only member is a parameterless constructor.
 */
namespace IFCApplication.Native
{
	public class GroupMembershipConfiguration
	{
		public GroupMembershipConfiguration()
		{}
	}
}
