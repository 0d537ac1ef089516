/*
 * Exception for board failures that also carries a BoardErrorCodes value, Unknown unless set.
 */
namespace IFCInterface
{
	using System;
	
	public class BoardException : Exception
	{
		BoardErrorCodes errorCode = BoardErrorCodes.Unknown;
		public BoardErrorCodes ErrorCode{get{return this.errorCode;} set {this.errorCode = value;}}
	
		public BoardException(string message, int errorNumber) : this(message, null)
		{
			// Enum.IsDefined checks the exact number, so any value the enum does not name becomes
			// Unknown.
			if (Enum.IsDefined(typeof(BoardErrorCodes), errorNumber))
			{
				this.errorCode = (BoardErrorCodes)errorNumber;
			}
			else
			{
				this.errorCode = BoardErrorCodes.Unknown;
			}
		}
		public BoardException(string message, Exception innerException) : base(message, innerException)
		{
		}

	}
}
