namespace EvroDex.Core
{
    /// <summary>
    /// Abstract Ioddtype. 
	/// Description: Datatype properties
    /// </summary>
    public abstract class IoddDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		protected IoddDatatype()
		{
		}

        #endregion
    }
}
