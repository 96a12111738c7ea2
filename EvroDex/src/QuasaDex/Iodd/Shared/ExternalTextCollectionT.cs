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
	public class ExternalTextCollectionT : CollectionT, IExternalTextCollectionT
	{

		private IPrimaryLanguageT primaryLanguageField;

		private ILanguageT[] languageField;

		/// <remarks />
		[XmlElement(Type = typeof(PrimaryLanguageT))]
		public IPrimaryLanguageT PrimaryLanguage
		{
			get
			{
				return this.primaryLanguageField;
			}
			set
			{
				this.primaryLanguageField = value;
			}
		}

		/// <remarks />
		[XmlElement("Language", Type = typeof(LanguageT))]
		public ILanguageT[] Language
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
	}
}
