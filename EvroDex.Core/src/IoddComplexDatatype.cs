namespace EvroDex.Core
{
    /// <summary>
    /// Abstract IoddComplexDatatype.
	/// Description: ComplexDatatype properties.
    /// </summary>
    public abstract class IoddComplexDatatype : IoddDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		protected IoddComplexDatatype()
		{
		}

        #endregion
    }

    /// <summary>
    /// IoddArray
    /// </summary>
    public class IoddArrayT : IoddComplexDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddArrayT()
		{
		}

        #endregion
    }

    /// <summary>
    /// Iodd Record
    /// </summary>
    public class IoddRecordT : IoddComplexDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddRecordT()
		{
		}

        #endregion
    }
}
