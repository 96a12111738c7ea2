namespace EvroDex.Core
{ 
    /// <summary>
    /// Exception thrown when message data of a BCP response is invalid.
    /// </summary>
    public class BcpResponseInvalidException : System.Exception
    {
        ///<summary>
        ///Creates a new instance of the <see cref="BcpResponseInvalidException"/> class.
        ///</summary>
        public BcpResponseInvalidException() : base()
        {
        }

        ///<summary>
        ///Creates a new instance of the <see cref="BcpResponseInvalidException"/> class with a specified error
        ///message.
        ///</summary>
        ///<param name="message">A message describing the error.</param>
        public BcpResponseInvalidException(string message) : base(message)
        {
        }

        ///<summary>
        ///Creates a new instance of the <see cref="BcpResponseInvalidException"/> class with a specified error
        ///message and a reference to the inner exception that is the cause of this exception.
        ///</summary>
        ///<param name="message">A message describing the error.</param>
        ///<param name="innerException">The exception that is the cause of the current exception.</param>
        public BcpResponseInvalidException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
