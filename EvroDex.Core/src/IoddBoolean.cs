using System;

namespace EvroDex.Core
{
    /// <summary>
    /// Iodd boolean. 
	/// Description: Boolean properties
    /// </summary>
    public class IoddBoolean : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddBoolean()
		{
		}

        #endregion
    }
}
