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
	public class UnitT : IUnitT
	{
		private ushort codeField;

		private string abbrField;

		private string textIdField;

		/// <remarks />
		[XmlAttribute()]
		public ushort code
		{
			get
			{
				return this.codeField;
			}
			set
			{
				this.codeField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public string abbr
		{
			get
			{
				return this.abbrField;
			}
			set
			{
				this.abbrField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public string textId
		{
			get
			{
				return this.textIdField;
			}
			set
			{
				this.textIdField = value;
			}
		}
	}
}
