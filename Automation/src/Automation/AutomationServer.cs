using System; using System.Security.Cryptography; using System.Text; using System.Net; using System.Collections; using System.Collections.Generic; using System.Threading; using System.Diagnostics; using System.Net.Sockets; using System.Runtime.Remoting;
using AutomationInterface;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
namespace Automation
{
	public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs args);

	public class AutomationServer : MarshalByRefObject, IAutomationServer
	{
		private struct EventData
		{
			public ClientKey 					ClientKey;
			public IAutomationClient	Client;
			public string Category;
			public string Name;
			public Object Message;
		}

		public event ConnectionEventHandler ClientAttached;
		public event ConnectionEventHandler ClientDetached;
		public event ConnectionEventHandler ClientLock;
		public event ConnectionEventHandler ClientRelease;
		public event ConnectionEventHandler ClientLost;
		private Dictionary<ClientKey, IAutomationClient> clients = new Dictionary<ClientKey, IAutomationClient>();
		WaitCallback dispatchCallback;
		IAutomationClient lockingClient = null;
		ClientKey lockingClientKey = null;
		
		private static string relativeAddress;
		private static int port;
		private static IAutomationServer implementer;

		public Dictionary<ClientKey, IAutomationClient> Clients
		{
			get
			{
				return clients;
			}
		}

		public static void Setup(string relativeAddress, int port, IAutomationServer implementer)
		{
			AutomationServer.relativeAddress = relativeAddress;
			AutomationServer.port = port;
			AutomationServer.implementer = implementer;
			
			BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
			serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;
			TcpServerChannel channel = new TcpServerChannel("tcp", port, serverProvider);
			ChannelServices.RegisterChannel(channel, false);

			Hashtable clientProps = new Hashtable();
			clientProps.Add("port",7999);
			clientProps.Add("timeout",5000);
			clientProps.Add("connectionTimeout", 5000);
			clientProps.Add("id","Automation Client TCP Port");
			clientProps.Add("name","Automation Client TCP Port");
			TcpClientChannel clientChannel = new TcpClientChannel(clientProps, new BinaryClientFormatterSinkProvider() );
			ChannelServices.RegisterChannel(clientChannel, false);

			RemotingConfiguration.RegisterWellKnownServiceType(typeof(AutomationServer), relativeAddress, WellKnownObjectMode.Singleton);
			RemotingConfiguration.ApplicationName = "Compact Automation Server";
			AsGoodAsItGets.System.Runtime.Remoting.Lifetime.LifetimeServices.InitializeLifetimeService += new AsGoodAsItGets.System.Runtime.Remoting.Lifetime.InitializeLifetimeServiceEventHandler(LifetimeServices_InitializeLifetimeService);
		}

		private static void LifetimeServices_InitializeLifetimeService(object sender, AsGoodAsItGets.System.Runtime.Remoting.Lifetime.InitializeLifetimeServiceEventArgs e)
		{
			if (e.ObjectInstance is AutomationServer && instance == null)
			{
				instance = e.ObjectInstance as AutomationServer;
			}
			e.Lease.SponsorshipTimeout = e.Lease.InitialLeaseTime = TimeSpan.MaxValue;
		}

		public override object InitializeLifetimeService()
		{
			return AsGoodAsItGets.System.Runtime.Remoting.Lifetime.LifetimeServices.Initialize(this, base.InitializeLifetimeService());
		}

		private static AutomationServer instance;
		public static AutomationServer Instance
		{
			get
			{
				return instance;
			}
			set
			{
				instance = value;
			}
		}

		public AutomationServer()
		{
			dispatchCallback = new WaitCallback(DispatchEventCallback);
		}

		public void DispatchEvent(string eventCategory, string eventName)
		{
			DispatchEvent(eventCategory,eventName,null);
		}

		public void DispatchEvent(string eventName)
		{
			DispatchEvent(null,eventName,null);
		}

		public void DispatchEvent(string eventCategory, string eventName, Object eventMessage)
		{
			EventData ed;
			lock (clients)
			{
				foreach (KeyValuePair<ClientKey, IAutomationClient> item in clients)
				{
					try
					{
						ed = new EventData();
						ed.ClientKey = item.Key;
						ed.Client = item.Value;
						ed.Category = eventCategory;
						ed.Name = eventName;
						ed.Message = eventMessage;
						ThreadPool.QueueUserWorkItem(dispatchCallback,ed);
					} catch (Exception)
					{
					};
				}	//foreach
			}	//lock
		}

		protected void DispatchEventCallback(Object data)
		{
			EventData ed = (EventData)data;
			try
			{
				ed.Client.OnEvent(this,ed.Category,ed.Name,ed.Message);
			}
			catch (Exception ex)
			{
				string exmsg;
				if (ex is SocketException)
				{
					SocketException se = ex as SocketException;
					exmsg = String.Format("{0} exception while dispatching event to {1}:{2}:\nError code: {3} - Native error code: {4}",
						"SocketException",ed.ClientKey.Address,ed.ClientKey.GUID,se.ErrorCode,se.NativeErrorCode);
				}
				else
				{
					exmsg = String.Format("{0} exception while dispatching event to {1}:{2}:\n{3}", 
						ex.GetType().Name,ed.ClientKey.Address,ed.ClientKey.GUID,ex.Message);
				}
				if (Logger.Log.ActiveLog != null)
				{
					Logger.Log.AppendError(exmsg);
				}

				if (ex is WebException || ex is RemotingException || ex is SystemException)
				{
					if (lockingClientKey != null)
					{
						if (lockingClientKey.Match(ed.ClientKey))
						{
							lockingClientKey = null;
#if DEBUG
							Trace.WriteLine(String.Format("LOCK released by {0} ({1}) due to an error while dispatching an event.",ed.ClientKey.Address, ed.ClientKey.GUID));
#endif
							if (ClientRelease != null) ClientRelease(this,new ConnectionEventArgs(ed.ClientKey));
						}
					}
					lock (clients)
					{
						if (FindClientKey(ed.ClientKey.Address,ed.ClientKey.GUID)!=null)
						{
							clients.Remove(ed.ClientKey);
						}
					}
					if (ClientLost != null) ClientLost(this,new ConnectionEventArgs(ed.ClientKey));
				}
			}
		}

		public void AttachClient(string address, string guid)
		{
			lock (clients)
			{
				ClientKey ck = new ClientKey();
				ck.Address = address;
				ck.GUID = guid;
				if (FindClientKey(address,guid)!=null)
				{
					return;
				}
				IAutomationClient client = new AutomationClientClient(address);
				clients.Add(ck,client);
				if (ClientAttached != null) ClientAttached(this,new ConnectionEventArgs(ck));
			}
		}

		private ClientKey FindClientKey(string address, string guid)
		{
			foreach (KeyValuePair<ClientKey, IAutomationClient> item in clients)
			{
				if (item.Key.Address == address && item.Key.GUID == guid)
				{
					return item.Key;
				}
			}
			return null;
		}

		public void DetachClient(string address, string guid)
		{
			ClientKey ck = new ClientKey();
			ck.Address = address;
			ck.GUID = guid;
			lock (clients)
			{
				ClientKey found = FindClientKey(address, guid);
				if (found != null)
				{
					clients.Remove(found);
					if (ClientDetached != null) ClientDetached(this,new ConnectionEventArgs(ck));
				}
			}
		}

		public void AttachClient(string name, string guid, IAutomationClient client)
		{
			lock (clients)
			{
				ClientKey ck = new ClientKey();
				ck.Address = name;
				ck.GUID = guid;
				if (FindClientKey(name, guid) != null)
				{
					return;
				}
				clients.Add(ck,client);
				if (ClientAttached != null) ClientAttached(this,new ConnectionEventArgs(ck));
			}
		}

		public bool HasLock
		{
			get
			{
				return CheckLockingClient();
			}
		}

		private bool CheckLockingClient()
		{
			if (lockingClientKey != null)
			{
				try
				{
					if (lockingClient.IsAlive) 
					{
						return true;
					}
				}
				catch (Exception ex)
				{
					if (ex is WebException || ex is RemotingException || ex is SystemException)
					{
						//nope, client is gone
						ClientKey ck2 = lockingClientKey;
						lockingClientKey = null;
						lock (clients)
						{
							ClientKey found = FindClientKey(ck2.Address, ck2.GUID);
							if (found != null)
							{
								clients.Remove(found);
							}
						}
						if (ClientLost != null) ClientLost(this,new ConnectionEventArgs(ck2));
						if (ClientRelease != null) ClientRelease(this,new ConnectionEventArgs(ck2));
					}
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		public bool Lock(string address, string guid)
		{
			ClientKey ck = new ClientKey();
			ck.Address = address;
			ck.GUID = guid;
			if (FindClientKey(address, guid) == null)
			{
				return false;
			}
			else
			{
				if (!CheckLockingClient())
				{
					if (lockingClientKey == null)
					{
						lockingClientKey = ck;
						foreach (KeyValuePair<ClientKey, IAutomationClient> item in clients)
						{
							if (item.Key.Address == address && item.Key.GUID == guid)
							{
								lockingClient = item.Value;
							}
						}
						if (ClientLock != null) ClientLock(this,new ConnectionEventArgs(lockingClientKey));
						return true;
					}
				}
				return false;
			}
		}

		public void Release(string address, string guid)
		{
			ClientKey ck = new ClientKey();
			ck.Address = address;
			ck.GUID = guid;
			if (lockingClientKey != null)
			{
				if (ck.Match(lockingClientKey))
				{
					lockingClient = null;
					lockingClientKey = null;
					if (ClientRelease != null) ClientRelease(this,new ConnectionEventArgs(ck));
				}
			}
		}

		public virtual ExecuteResult Execute(string address, string guid, string command, Object[] arguments)
		{
			if (implementer == null) return ExecuteResult.CannotExecute;
			if (address != null && guid != null && lockingClientKey != null)
			{
				if (lockingClientKey.Address == address && lockingClientKey.GUID == guid)
				{
					return implementer.Execute(address, guid, command, arguments);
				}
			}
			return ExecuteResult.CannotExecute;
		}

		public virtual void Set(string address, string guid, string parameter, Object value)
		{
			if (implementer == null) throw new RemotingException();
			if (address != null && guid != null && lockingClientKey != null)
			{
				if (lockingClientKey.Address == address && lockingClientKey.GUID == guid)
				{
					implementer.Set(address,guid,parameter,value);
					return;
				}
			}
			throw new RemotingException();
		}

		public virtual Object Get(string parameter)
		{
			if (implementer ==  null) throw new RemotingException();
			return implementer.Get(parameter);
		}

		public virtual Object Get(string parameter, Object[] arguments)
		{
			if (implementer == null) throw new RemotingException();
			return implementer.Get(parameter, arguments);
		}
	}
}
