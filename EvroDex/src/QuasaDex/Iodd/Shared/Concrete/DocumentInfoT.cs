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
	public class DocumentInfoT : IDocumentInfoT
	{

		private string versionField;

		private System.DateTime releaseDateField;

		private string copyrightField;

		/// <remarks />
		[XmlAttribute()]
		public string version
		{
			get
			{
				return this.versionField;
			}
			set
			{
				this.versionField = value;
			}
		}

		/// <remarks />
		[XmlAttribute(DataType = "date")]
		public System.DateTime releaseDate
		{
			get
			{
				return this.releaseDateField;
			}
			set
			{
				this.releaseDateField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public string copyright
		{
			get
			{
				return this.copyrightField;
			}
			set
			{
				this.copyrightField = value;
			}
		}
	}
}
