/*
 * Plain record holding a group mode, one master string and a list of slave strings.
 */
using System.Collections.Generic;

namespace IFCApplication
{
	public class GroupMembershipConfiguration
	{
		public GroupMode GroupMode;
		public List<string> Slaves;
		public string Master;
	}

}
