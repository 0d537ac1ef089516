/*
 * Read-only event data holding the ClientKey a connection event concerns.
 */
using System;

namespace Automation
{
	public class ConnectionEventArgs : EventArgs
	{
		private ClientKey clientKey;
		public ClientKey ClientKey
		{
			get
			{
				return clientKey;
			}
		}

		public ConnectionEventArgs(ClientKey key)
		{
			clientKey = key;
		}
	}
}
