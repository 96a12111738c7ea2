using System;

namespace EvroDex.Core
{
	/// ****************************** Class BcpRequestInvalidException **************************************
	/// 
	/// Exception thrown when a operation is not allowed for the specific BcpType,
	/// e.g. a IBcpMessageDataConvertible is longer than max supported length.
	/// 
	public class BcpRequestInvalidException : Exception
	{
		/// <summary>
		/// Thrown when a request payload goes beyond a length limit, for example more than 232 data
		/// bytes in a set-index request, or more than 16 bytes or 128 bits in a set-output request.
		/// </summary>
		public BcpRequestInvalidException()
		{
		}
		
		public BcpRequestInvalidException(string message) : base(message)
		{
		}

		public BcpRequestInvalidException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
	/// ****************************** End of Class BcpRequestInvalidException **************************************
}
