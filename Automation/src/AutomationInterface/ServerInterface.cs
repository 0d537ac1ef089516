/*
 * Two proxies that turn IAutomationServer and IAutomationClient calls into TcpClientBase.Invoke
 * calls, each naming the remote method and packing its arguments, in declared order, into an
 * object array. Where a method returns a value, it is element zero of the returned array, cast to
 * the declared type. Void methods ignore that array. AutomationServer builds an
 * AutomationClientClient for each client attached by address alone, then pushes events through
 * OnEvent and checks the lock holder through IsAlive.
 */
using AutomationInterface;

namespace AutomationInterface
{
	//   automatically generated
	[System.Diagnostics.DebuggerStepThrough]
	public class AutomationServerClient : AsGoodAsItGets.System.Runtime.Remoting.Channels.Tcp.TcpClientBase, IAutomationServer
	{
		/// <summary>
		/// The URI and the interface name are passed together to TcpClientBase, which uses them to
		/// address the remote object.
		/// </summary>
		public AutomationServerClient(string uri) : base(uri, "AutomationInterface.IAutomationServer")
		{
		}
		public bool HasLock
		{
			get
			{
				// A property is called by its accessor name, get_HasLock, with no arguments. On
				// the server this runs the lock-holder liveness check, which can drop a dead
				// holder.
				object[] results = base.Invoke("get_HasLock", new object[]
				{
				});
				return ((bool)results[0]);
			}
		}
		public void AttachClient(string name, string guid, AutomationInterface.IAutomationClient client)
		{
			string methodName = "AttachClient";
			object[] args = new object[]
			{
				name, guid, client};
			// Both AttachClient proxies send the same method name and differ only in argument
			// count: three here, two below.
			object[] results = base.Invoke(methodName, args);
		}


		public void AttachClient(string address, string guid)
		{
			string methodName = "AttachClient";
			object[] args = new object[]
			{
				address, guid};
			object[] results = base.Invoke(methodName, args);
		}


		public void DetachClient(string address, string guid)
		{
			string methodName = "DetachClient";
			object[] args = new object[]
			{
				address, guid};
			object[] results = base.Invoke(methodName, args);
		}


		public bool Lock(string address, string guid)
		{
			string methodName = "Lock";
			object[] args = new object[]
			{
				address, guid};
			object[] results = base.Invoke(methodName, args);
			// The server answers false when the caller is not attached or another live client
			// holds the lock.
			return ((bool)results[0]);
		}


		public void Release(string address, string guid)
		{
			string methodName = "Release";
			object[] args = new object[]
			{
				address, guid};
			object[] results = base.Invoke(methodName, args);
		}


		public AutomationInterface.ExecuteResult Execute(string address, string guid, string command, object[] arguments)
		{
			string methodName = "Execute";
			object[] args = new object[]
			{
				address, guid, command, arguments};
			object[] results = base.Invoke(methodName, args);
			// The server returns CannotExecute unless this address and guid hold the lock.
			return ((AutomationInterface.ExecuteResult)results[0]);
		}


		public void Set(string address, string guid, string parameter, object value)
		{
			string methodName = "Set";
			object[] args = new object[]
			{
				address, guid, parameter, value};
			object[] results = base.Invoke(methodName, args);
		}


		public object Get(string parameter)
		{
			string methodName = "Get";
			object[] args = new object[]
			{
				parameter};
			object[] results = base.Invoke(methodName, args);
			// Get carries no address or guid, so the server applies no lock check to reads.
			return results[0];
		}


		public object Get(string parameter, object[] arguments)
		{
			string methodName = "Get";
			object[] args = new object[]
			{
				parameter, arguments};
			object[] results = base.Invoke(methodName, args);
			return results[0];
		}


	}	//AutomationServerClient
}	//namespace AutomationInterface


namespace AutomationInterface
{
	//   automatically generated
	[System.Diagnostics.DebuggerStepThrough]
	public class AutomationClientClient : AsGoodAsItGets.System.Runtime.Remoting.Channels.Tcp.TcpClientBase, IAutomationClient
	{
		public AutomationClientClient(string uri) : base(uri, "AutomationInterface.IAutomationClient")
		{
		}
		public bool IsAlive
		{
			get
			{
				// Called on the lock holder; any failure makes the server drop that client and
				// release its lock.
				object[] results = base.Invoke("get_IsAlive", new object[]
				{
				});
				return ((bool)results[0]);
			}
		}
		public void Connect(string serverAddress, int port, string serverRelativeAddress)
		{
			string methodName = "Connect";
			object[] args = new object[]
			{
				serverAddress, port, serverRelativeAddress};
			object[] results = base.Invoke(methodName, args);
		}


		public void Disconnect()
		{
			string methodName = "Disconnect";
			object[] args = new object[]
			{
			};
			object[] results = base.Invoke(methodName, args);
		}


		public string GetAddress()
		{
			string methodName = "GetAddress";
			object[] args = new object[]
			{
			};
			object[] results = base.Invoke(methodName, args);
			return ((string)results[0]);
		}


		public void OnEvent(AutomationInterface.IAutomationServer sender, string eventCategory, string eventName, object eventMessage)
		{
			string methodName = "OnEvent";
			object[] args = new object[]
			{
				sender, eventCategory, eventName, eventMessage};
			// The server sends this from a thread-pool worker for each client, and a failure
			// removes that client.
			object[] results = base.Invoke(methodName, args);
		}


	}	//AutomationClientClient
}	//namespace AutomationInterface
