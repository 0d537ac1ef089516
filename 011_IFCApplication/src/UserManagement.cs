/*
 * A single class, UserManagement, whose only member is a parameterless constructor.
 */
using System.Windows.Forms;
using System.CodeDom;
namespace IFCApplication
{
	public class UserManagement
	{
		public UserManagement()
		{}
	}
}
