namespace EvroDex.Core
{
    /// <summary>
    /// Abstract IoddProcessDataUnion
    /// </summary>
    public abstract class IoddProcessDataUnion : IoddDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        protected IoddProcessDataUnion()
		{
		}

        #endregion
    }

    /// <summary>
    /// ProcessDataInUnion
    /// </summary>
    public class IoddProcessDataInUnion : IoddProcessDataUnion
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddProcessDataInUnion()
		{
		}

        #endregion
    }

    /// <summary>
    /// ProcessDataOutUnion
    /// </summary>
    public class IoddProcessDataOutUnion : IoddProcessDataUnion
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddProcessDataOutUnion()
		{
		}

        #endregion
    }
}
