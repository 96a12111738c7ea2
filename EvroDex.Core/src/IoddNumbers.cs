using System;
using System.Collections.Generic;

namespace EvroDex.Core
{
    /// <summary>
    /// Abstract IoddNumber. 
	/// Description: IoddNumber properties
    /// </summary>
    public abstract class IoddNumber : IoddSimpleDatatype
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		protected IoddNumber()
        {
            // Id starts as an empty string, never null, so callers need no null check.
            Id = string.Empty;
        }

        #endregion

		#region Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        #endregion
    }

    /// <summary>
    /// IoddUInteger. 
    /// IODD UInteger can allow a single Value or a list of Values.
    /// </summary>
    public class IoddUInteger : IoddNumber
    {
        #region Properties

        /// <summary>
        /// Backing field for BitLength, which only accepts values within 2..64.
        /// </summary>
        private int _bitLength;

        /// <summary>
        /// Gets or sets the length of the bit.
        /// </summary>
        /// <value>
        /// The length of the bit.
        /// </value>
        /// <exception cref="InvalidOperationException">
        /// The allowed value range for UIntegerT.bitLength is 2..64.
        /// </exception>
        public int BitLength
        {
            get { return _bitLength; }
            set
            {
                // Checked on every set, including by the constructor; 1 or 65 throws
                // InvalidOperationException rather than ArgumentOutOfRangeException.
                if (value < 2 || value > 64)
                {
                    throw new InvalidOperationException("The allowed value range for UIntegerT.bitLength is 2..64");
                }
                _bitLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the valid values.
        /// </summary>
        /// <value>
        /// The valid values.
        /// </value>
        public IList<IoddUIntegerValue> ValidValues { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public IoddUIntegerValue Value { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddUInteger()
        {
            // Starts at the minimum allowed length because the default of 0 would fail the range
            // check.
            BitLength = 2;
            // Null means no list of valid values is defined, which is different from an empty
            // list.
            ValidValues = null;
        }

        #endregion
    }

    /// <summary>
    /// Class IoddUIntegerValue.
    /// This can be single value or a range for valid values. See <see cref="IoddUIntegerSingleValue"/> and <see cref="IoddUIntegerValueRange"/> for more Information
    /// </summary>
    public class IoddUIntegerValue
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddUIntegerValue()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddUIntegerSingleValue.
    /// </summary>
    public class IoddUIntegerSingleValue : IoddUIntegerValue
    {
        #region Properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public ulong Value { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddUIntegerSingleValue()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddUIntegerValueRange.
    /// Used if Value-range is defined as valid Values for IoddUInteger.
    /// </summary>
    public class IoddUIntegerValueRange : IoddUIntegerValue
    {
        #region Properties

        /// <summary>
        /// Gets or sets the lower value.
        /// </summary>
        /// <value>
        /// The lower value.
        /// </value>
        public ulong LowerValue { get; set; }

        /// <summary>
        /// Gets or sets the upper value.
        /// </summary>
        /// <value>
        /// The upper value.
        /// </value>
        public ulong UpperValue { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddUIntegerValueRange()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddInteger.
    /// </summary>
    public class IoddInteger : IoddNumber
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddInteger()
		{
		}

        #endregion
    }

    /// <summary>
    /// Class IoddFloat32.
    /// </summary>
    public class IoddFloat32 : IoddNumber
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public IoddFloat32()
		{
		}

        #endregion
    }
}
