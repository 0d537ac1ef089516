// Stand-in for the two pieces of AsGoodAsItGets remoting (a Compact Framework port of .NET Remoting, not
// served by any registry) that the framework's System.Runtime.Remoting lacks: the InitializeLifetimeService
// event and TcpClientBase, the base of the generated client proxies. Everything else is the framework's.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting;
using FrameworkLease = System.Runtime.Remoting.Lifetime.ILease;

namespace AsGoodAsItGets.System.Runtime.Remoting.Lifetime
{
	public delegate void InitializeLifetimeServiceEventHandler(object sender, InitializeLifetimeServiceEventArgs e);

	/// <summary>The lease times a handler may set; TimeSpan.MaxValue means the lease never expires.</summary>
	public class Lease
	{
		public TimeSpan InitialLeaseTime;
		public TimeSpan SponsorshipTimeout;
	}

	public class InitializeLifetimeServiceEventArgs : EventArgs
	{
		public object ObjectInstance;
		public Lease Lease;
	}

	public static class LifetimeServices
	{
		public static event InitializeLifetimeServiceEventHandler InitializeLifetimeService;

		/// <summary>Called from a served object's InitializeLifetimeService with the framework's lease:
		/// lets the handlers see the instance and set the times, and returns the lease to use
		/// (null, that is never expires, for TimeSpan.MaxValue, which overflows the framework's lease).</summary>
		public static object Initialize(object instance, object frameworkLease)
		{
			FrameworkLease lease = (FrameworkLease)frameworkLease;
			InitializeLifetimeServiceEventArgs e = new InitializeLifetimeServiceEventArgs();
			e.ObjectInstance = instance;
			e.Lease = new Lease();
			e.Lease.InitialLeaseTime = lease.InitialLeaseTime;
			e.Lease.SponsorshipTimeout = lease.SponsorshipTimeout;
			InitializeLifetimeServiceEventHandler handler = InitializeLifetimeService;
			if (handler != null) handler(null, e);
			if (e.Lease.InitialLeaseTime == TimeSpan.MaxValue) return null;
			lease.InitialLeaseTime = e.Lease.InitialLeaseTime;
			lease.SponsorshipTimeout = e.Lease.SponsorshipTimeout;
			return lease;
		}
	}
}

namespace AsGoodAsItGets.System.Runtime.Remoting.Channels.Tcp
{
	/// <summary>Base of the generated proxies: calls the named interface member on the object at the uri
	/// through a framework remoting proxy (over the registered tcp client channel).</summary>
	public class TcpClientBase
	{
		private readonly Type contract;
		private readonly object proxy;

		public TcpClientBase(string uri, string interfaceName)
		{
			contract = GetType().GetInterface(interfaceName);
			proxy = RemotingServices.Connect(contract, uri);
		}

		/// <summary>Calls the member of that name taking args.Length arguments; returns its result as the first item.</summary>
		protected object[] Invoke(string methodName, object[] args)
		{
			MethodInfo method = contract.GetMethods().Single(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			try
			{
				return new object[] { method.Invoke(proxy, args) };
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
		}
	}
}
