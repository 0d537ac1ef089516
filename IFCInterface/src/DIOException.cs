/*
 * Exception raised with a message and, optionally, an inner exception; it adds no members of its
 * own.
 */
namespace IFCInterface
{
	#region Using Directives
	using System;
	#endregion
	
	#region DIOException class
	public class DIOException : Exception
	{
		public DIOException(string message) : this(message, null)
		{
		}
		
		public DIOException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
	#endregion
}
