using System;

namespace EvroDex.Core
{
	/// <summary>
	/// Bcp communication busy exception.
	/// </summary>
	public class BcpCommunicationBusyException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EvroDex.Core.BcpCommunicationBusyException"/> class.
		/// </summary>
		public BcpCommunicationBusyException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EvroDex.Core.BcpCommunicationBusyException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		public BcpCommunicationBusyException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EvroDex.Core.BcpCommunicationBusyException"/> class.
		/// </summary>
		/// <param name="message">Message.</param>
		/// <param name="innerException">Inner exception.</param>
		public BcpCommunicationBusyException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
