namespace EvroDex.Core
{
    /// <summary>
    /// Exception thrown when a BCP message is fundamentally malformed.
    /// </summary>
    public class BcpMessageMalformedException : System.Exception
    {
        ///<summary>
        ///Creates a new instance of the <see cref="BcpMessageMalformedException"/> class.
        ///</summary>
        public BcpMessageMalformedException() : base()
        {
        }

        ///<summary>
        ///Creates a new instance of the <see cref="BcpMessageMalformedException"/> class with a specified error
        ///message.
        ///</summary>
        ///<param name="message">A message describing the error.</param>
        public BcpMessageMalformedException(string message) : base(message)
        {
        }

        ///<summary>
        ///Creates a new instance of the <see cref="BcpMessageMalformedException"/> class with a specified error
        ///message and a reference to the inner exception that is the cause of this exception.
        ///</summary>
        ///<param name="message">A message describing the error.</param>
        ///<param name="innerException">The exception that is the cause of the current exception.</param>
        public BcpMessageMalformedException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
