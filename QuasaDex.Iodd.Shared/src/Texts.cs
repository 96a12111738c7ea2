using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class TextRefT : ITextRefT
	{
		private string textIdField;

		[XmlAttribute]
		public string textId { get { return this.textIdField; } set { this.textIdField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class TextDefinitionT : ITextDefinitionT
	{
		private string idField;
		private string valueField;

		[XmlAttribute]
		public string id { get { return this.idField; } set { this.idField = value; } }

		[XmlAttribute]
		public string value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class LanguageT : ILanguageT
	{
		private ITextDefinitionT[] itemsField;
		private ItemsChoiceType[] itemsElementNameEnumValuesField;
		private string langField;

		[XmlElement("Text", typeof(TextDefinitionT))]
		[XmlElement("TextRedefine", typeof(TextDefinitionT))]
		[XmlChoiceIdentifier("ItemsElementNameEnumValues")]
		public ITextDefinitionT[] Items { get { return this.itemsField; } set { this.itemsField = value; } }

		[XmlIgnore]
		public ItemsChoiceType[] ItemsElementNameEnumValues { get { return this.itemsElementNameEnumValuesField; } set { this.itemsElementNameEnumValuesField = value; } }

		[XmlAttribute(Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.w3.org/XML/1998/namespace")]
		public string lang { get { return this.langField; } set { this.langField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class PrimaryLanguageT : LanguageT, IPrimaryLanguageT
	{
	}
}
