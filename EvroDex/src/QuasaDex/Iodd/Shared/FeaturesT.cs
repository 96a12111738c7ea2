using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	/// <remarks />
	[GeneratedCode("xsd", "4.6.1055.0")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType()]
	public class FeaturesT : IFeaturesT
	{
		private ISupportedAccessLocksT supportedAccessLocksField;

		private bool blockParameterField;

		private bool dataStorageField;

		private ushort[] profileCharacteristicField;

		/// <remarks />
		[XmlElement(Type = typeof(SupportedAccessLocksT))]
		public ISupportedAccessLocksT SupportedAccessLocks
		{
			get
			{
				return this.supportedAccessLocksField;
			}
			set
			{
				this.supportedAccessLocksField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public bool blockParameter
		{
			get
			{
				return this.blockParameterField;
			}
			set
			{
				this.blockParameterField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public bool dataStorage
		{
			get
			{
				return this.dataStorageField;
			}
			set
			{
				this.dataStorageField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public ushort[] profileCharacteristic
		{
			get
			{
				return this.profileCharacteristicField;
			}
			set
			{
				this.profileCharacteristicField = value;
			}
		}
	}
}
