using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared.Concrete
{
	/// <remarks />
	[GeneratedCode("xsd", "4.6.1055.0")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://www.io-link.com/IODD/2010/10")]
	[XmlRoot("ExternalTextDocument", Namespace = "http://www.io-link.com/IODD/2010/10", IsNullable = false)]
	public class ExternalTextDocumentT
	{

		private DocumentInfoT documentInfoField;

		private LanguageT languageField;

		private StampT stampField;

		/// <remarks />
		public DocumentInfoT DocumentInfo
		{
			get
			{
				return this.documentInfoField;
			}
			set
			{
				this.documentInfoField = value;
			}
		}

		/// <remarks />
		public LanguageT Language
		{
			get
			{
				return this.languageField;
			}
			set
			{
				this.languageField = value;
			}
		}

		/// <remarks />
		public StampT Stamp
		{
			get
			{
				return this.stampField;
			}
			set
			{
				this.stampField = value;
			}
		}
	}
}
