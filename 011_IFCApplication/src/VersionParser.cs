/*
 * An empty VersionParser class that imports the GroupCommunication namespace.
 */
using GroupCommunication;
namespace IFCApplication
{
	public class VersionParser
	{
	}
}
