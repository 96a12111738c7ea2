using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class DatatypeCollectionT : CollectionT, IDatatypeCollectionT
	{
		private IDatatypeT[] datatypeField;

		[XmlElement("Datatype", Type = typeof(DatatypeT))]
		public IDatatypeT[] Datatype { get { return this.datatypeField; } set { this.datatypeField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class VariableCollectionT : CollectionT, IVariableCollectionT
	{
		private IStdVariableRefT[] stdVariableRefField;
		private IAbstractVariableT directParameterOverlayField;
		private IVariableCollectionTVariable[] variableField;

		[XmlElement("StdVariableRef", Type = typeof(StdVariableRefT))]
		public IStdVariableRefT[] StdVariableRef { get { return this.stdVariableRefField; } set { this.stdVariableRefField = value; } }

		[XmlElement(Type = typeof(AbstractVariableT))]
		public IAbstractVariableT DirectParameterOverlay { get { return this.directParameterOverlayField; } set { this.directParameterOverlayField = value; } }

		[XmlElement("Variable", Type = typeof(VariableCollectionTVariable))]
		public IVariableCollectionTVariable[] Variable { get { return this.variableField; } set { this.variableField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ErrorTypeCollectionT : CollectionT, IErrorTypeCollectionT
	{
		private IStdErrorTypeRefT[] stdErrorTypeRefField;
		private IErrorType129T[] errorTypeField;

		[XmlElement("StdErrorTypeRef", Type = typeof(StdErrorTypeRefT))]
		public IStdErrorTypeRefT[] StdErrorTypeRef { get { return this.stdErrorTypeRefField; } set { this.stdErrorTypeRefField = value; } }

		[XmlElement("ErrorType", Type = typeof(ErrorTypeT))]
		public IErrorType129T[] ErrorType { get { return this.errorTypeField; } set { this.errorTypeField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class EventCollectionT : CollectionT, IEventCollectionT
	{
		private IStdEventRefT[] stdEventRefField;
		private IEventDescT[] eventField;

		[XmlElement("StdEventRef", Type = typeof(StdEventRefT))]
		public IStdEventRefT[] StdEventRef { get { return this.stdEventRefField; } set { this.stdEventRefField = value; } }

		[XmlElement("Event", Type = typeof(EventT))]
		public IEventDescT[] Event { get { return this.eventField; } set { this.eventField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UnitCollectionT : CollectionT, IUnitCollectionT
	{
		private IUnitT[] unitField;

		[XmlElement("Unit", Type = typeof(UnitT))]
		public IUnitT[] Unit { get { return this.unitField; } set { this.unitField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class MenuCollectionT : CollectionT, IMenuCollectionT
	{
		private IMenuT[] menuField;

		[XmlElement("Menu", Type = typeof(MenuT))]
		public IMenuT[] Menu { get { return this.menuField; } set { this.menuField = value; } }
	}

	/// <summary>
	/// No class implements IDeviceVariantT: nothing reads the variants, so the reader skips them.
	/// </summary>
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class DeviceVariantCollectionT : CollectionT, IDeviceVariantCollectionT
	{
		private IDeviceVariantT[] deviceVariantField;

		[XmlIgnore]
		public IDeviceVariantT[] DeviceVariant { get { return this.deviceVariantField; } set { this.deviceVariantField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdErrorTypeRefT : IStdErrorTypeRefT
	{
		private byte codeField;
		private bool codeSpecifiedField;
		private byte additionalCodeField;

		[XmlAttribute]
		public byte code { get { return this.codeField; } set { this.codeField = value; } }

		[XmlIgnore]
		public bool codeSpecified { get { return this.codeSpecifiedField; } set { this.codeSpecifiedField = value; } }

		[XmlAttribute]
		public byte additionalCode { get { return this.additionalCodeField; } set { this.additionalCodeField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ErrorTypeT : IErrorType129T, IErrorTypeT
	{
		private ITextRefT nameField;
		private ITextRefT descriptionField;
		private byte codeField;
		private bool codeSpecifiedField;
		private byte additionalCodeField;

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Description { get { return this.descriptionField; } set { this.descriptionField = value; } }

		[XmlAttribute]
		public byte code { get { return this.codeField; } set { this.codeField = value; } }

		[XmlIgnore]
		public bool codeSpecified { get { return this.codeSpecifiedField; } set { this.codeSpecifiedField = value; } }

		[XmlAttribute]
		public byte additionalCode { get { return this.additionalCodeField; } set { this.additionalCodeField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class StdEventRefT : IStdEventRefT
	{
		private ushort codeField;

		[XmlAttribute]
		public ushort code { get { return this.codeField; } set { this.codeField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class EventT : IEventDescT
	{
		private ITextRefT nameField;
		private ITextRefT descriptionField;
		private ushort codeField;
		private EventDescTType typeField;

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT Description { get { return this.descriptionField; } set { this.descriptionField = value; } }

		[XmlAttribute]
		public ushort code { get { return this.codeField; } set { this.codeField = value; } }

		[XmlAttribute]
		public EventDescTType type { get { return this.typeField; } set { this.typeField = value; } }

		[XmlIgnore]
		public QuasaDex.Iodd.EventDescTType typeEnumValue { get { return this.type; } set { this.type = value; } }
	}
}
