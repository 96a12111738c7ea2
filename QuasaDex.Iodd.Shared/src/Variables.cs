using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public abstract class ObjectT : IObjectT
	{
		private string idField;

		[XmlAttribute]
		public string id { get { return this.idField; } set { this.idField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class AbstractVariableT : DataItemT, IAbstractVariableT
	{
		private IRecordItemInfoT[] recordItemInfoField;
		private ITextRefT nameField;
		private ITextRefT descriptionField;
		private AccessRightsT accessRightsField;
		private bool dynamicField;
		private bool modifiesOtherVariablesField;
		private bool excludedFromDataStorageField;

		[XmlElement("RecordItemInfo", Type = typeof(RecordItemInfoT))]
		public IRecordItemInfoT[] RecordItemInfo { get { return this.recordItemInfoField; } set { this.recordItemInfoField = value; } }

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Description { get { return this.descriptionField; } set { this.descriptionField = value; } }

		[XmlAttribute]
		public AccessRightsT accessRights { get { return this.accessRightsField; } set { this.accessRightsField = value; } }

		[XmlIgnore]
		public QuasaDex.Iodd.AccessRightsT accessRightsEnumValue { get { return this.accessRights; } set { this.accessRights = value; } }

		[XmlAttribute]
		public bool dynamic { get { return this.dynamicField; } set { this.dynamicField = value; } }

		[XmlAttribute]
		public bool modifiesOtherVariables { get { return this.modifiesOtherVariablesField; } set { this.modifiesOtherVariablesField = value; } }

		[XmlAttribute]
		public bool excludedFromDataStorage { get { return this.excludedFromDataStorageField; } set { this.excludedFromDataStorageField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class VariableT : AbstractVariableT, IVariableT
	{
		private ushort indexField;

		[XmlAttribute]
		public ushort index { get { return this.indexField; } set { this.indexField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
	public class VariableCollectionTVariable : VariableT, IVariableCollectionTVariable
	{
		private string defaultValueField;

		[XmlAttribute]
		public string defaultValue { get { return this.defaultValueField; } set { this.defaultValueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class RecordItemInfoT : IRecordItemInfoT
	{
		private byte subindexField;
		private string defaultValueField;
		private bool modifiesOtherVariablesField;
		private bool excludedFromDataStorageField;

		[XmlAttribute]
		public byte subindex { get { return this.subindexField; } set { this.subindexField = value; } }

		[XmlAttribute]
		public string defaultValue { get { return this.defaultValueField; } set { this.defaultValueField = value; } }

		[XmlAttribute]
		public bool modifiesOtherVariables { get { return this.modifiesOtherVariablesField; } set { this.modifiesOtherVariablesField = value; } }

		[XmlAttribute]
		public bool excludedFromDataStorage { get { return this.excludedFromDataStorageField; } set { this.excludedFromDataStorageField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdDataItemRefT : IStdDataItemRefT
	{
		private object[] itemsField;
		private string defaultValueField;

		[XmlElement("SingleValue", typeof(StdDataItemRefTSingleValue))]
		[XmlElement("StdSingleValueRef", typeof(StdSingleValueRefT))]
		[XmlElement("ValueRange", typeof(StdDataItemRefTValueRange))]
		public object[] Items { get { return this.itemsField; } set { this.itemsField = value; } }

		[XmlAttribute]
		public string defaultValue { get { return this.defaultValueField; } set { this.defaultValueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
	public class StdDataItemRefTSingleValue : IStdDataItemRefTSingleValue
	{
		private ITextRefT nameField;
		private string valueField;

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlAttribute]
		public string value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
	public class StdDataItemRefTValueRange : IStdDataItemRefTValueRange
	{
		private ITextRefT nameField;
		private string lowerValueField;
		private string upperValueField;

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlAttribute]
		public string lowerValue { get { return this.lowerValueField; } set { this.lowerValueField = value; } }

		[XmlAttribute]
		public string upperValue { get { return this.upperValueField; } set { this.upperValueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdSingleValueRefT : IStdSingleValueRefT
	{
		private string valueField;

		[XmlAttribute]
		public string value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdVariableRefT : StdDataItemRefT, IStdVariableRefT
	{
		private IStdRecordItemRefT[] stdRecordItemRefField;
		private string idField;
		private byte fixedLengthRestrictionField;
		private bool fixedLengthRestrictionSpecifiedField;
		private bool excludedFromDataStorageField;

		[XmlElement("StdRecordItemRef", Type = typeof(StdRecordItemRefT))]
		public IStdRecordItemRefT[] StdRecordItemRef { get { return this.stdRecordItemRefField; } set { this.stdRecordItemRefField = value; } }

		[XmlAttribute]
		public string id { get { return this.idField; } set { this.idField = value; } }

		[XmlAttribute]
		public byte fixedLengthRestriction { get { return this.fixedLengthRestrictionField; } set { this.fixedLengthRestrictionField = value; } }

		[XmlIgnore]
		public bool fixedLengthRestrictionSpecified { get { return this.fixedLengthRestrictionSpecifiedField; } set { this.fixedLengthRestrictionSpecifiedField = value; } }

		[XmlAttribute]
		public bool excludedFromDataStorage { get { return this.excludedFromDataStorageField; } set { this.excludedFromDataStorageField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdRecordItemRefT : StdDataItemRefT, IStdRecordItemRefT
	{
		private byte subindexField;

		[XmlAttribute]
		public byte subindex { get { return this.subindexField; } set { this.subindexField = value; } }
	}
}
