namespace EvroDex.Core
{
    /// <summary>
    /// Base class of all responses to BCP requests.
    /// </summary>
    public abstract class BcpResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BcpResponse"/> class.
        /// </summary>
        protected BcpResponse()
        {
        }

        /// <summary>
        /// Gets a value indicating whether the request was successful.
        /// </summary>
        public bool Success { get; protected set; }

        /// <summary>
        /// Gets the error of the response, if the request was not successful.
        /// </summary>
        public BcpError Error { get; protected set; }
    }
}
