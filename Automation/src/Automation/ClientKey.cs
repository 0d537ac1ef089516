/*
 * Address-plus-GUID client identity; Match compares both strings by value.
 */
using System;
namespace Automation
{
	[Serializable()]
	public class ClientKey
	{
		public string 	Address;
		public string 	GUID;
		public bool Match(ClientKey ck)
		{
			return (Address == ck.Address && GUID == ck.GUID);
		}
	}
}
