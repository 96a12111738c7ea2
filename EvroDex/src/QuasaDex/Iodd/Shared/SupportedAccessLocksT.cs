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
	public class SupportedAccessLocksT : ISupportedAccessLocksT
	{
		private bool parameterField;

		private bool dataStorageField;

		private bool localParameterizationField;

		private bool localUserInterfaceField;

		/// <remarks />
		[XmlAttribute()]
		public bool parameter
		{
			get
			{
				return this.parameterField;
			}
			set
			{
				this.parameterField = value;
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
		public bool localParameterization
		{
			get
			{
				return this.localParameterizationField;
			}
			set
			{
				this.localParameterizationField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public bool localUserInterface
		{
			get
			{
				return this.localUserInterfaceField;
			}
			set
			{
				this.localUserInterfaceField = value;
			}
		}
	}
}
