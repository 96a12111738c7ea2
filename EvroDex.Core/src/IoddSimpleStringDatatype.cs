namespace EvroDex.Core
{
    /// <summary>
    /// Class IoddString.
    /// </summary>
    public class IoddString : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddString()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddOctetString.
    /// </summary>
    public class IoddOctetString : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddOctetString()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddTime.
    /// </summary>
    public class IoddTime : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddTime()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddTimeSpan.
    /// </summary>
    public class IoddTimeSpan : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddTimeSpan()
		{
		}

        #endregion
    }
}
