namespace EvroDex.Core
{
    /// <summary>
    /// Abstract IoddSimpleDatatype. 
	/// Description: SimpleDatatype properties
    /// </summary>
    public abstract class IoddSimpleDatatype : IoddDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		protected IoddSimpleDatatype ()
		{
		}

        #endregion
    }
}
