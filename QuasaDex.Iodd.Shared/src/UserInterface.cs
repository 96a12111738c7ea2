using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ProcessDataInfoT : IProcessDataInfoT
	{
		private decimal gradientField;
		private bool gradientSpecifiedField;
		private decimal offsetField;
		private bool offsetSpecifiedField;
		private string unitCodeField;
		private string displayFormatField;

		[XmlAttribute]
		public decimal gradient { get { return this.gradientField; } set { this.gradientField = value; } }

		[XmlIgnore]
		public bool gradientSpecified { get { return this.gradientSpecifiedField; } set { this.gradientSpecifiedField = value; } }

		[XmlAttribute]
		public decimal offset { get { return this.offsetField; } set { this.offsetField = value; } }

		[XmlIgnore]
		public bool offsetSpecified { get { return this.offsetSpecifiedField; } set { this.offsetSpecifiedField = value; } }

		[XmlAttribute]
		public string unitCode { get { return this.unitCodeField; } set { this.unitCodeField = value; } }

		[XmlAttribute]
		public string displayFormat { get { return this.displayFormatField; } set { this.displayFormatField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ProcessDataRefT : IProcessDataRefT
	{
		private IProcessDataInfoT[] itemsField;
		private string processDataIdField;

		[XmlElement("ProcessDataInfo", typeof(ProcessDataInfoT))]
		[XmlElement("ProcessDataRecordItemInfo", typeof(ProcessDataRecordItemInfoT))]
		public IProcessDataInfoT[] Items { get { return this.itemsField; } set { this.itemsField = value; } }

		[XmlAttribute]
		public string processDataId { get { return this.processDataIdField; } set { this.processDataIdField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ConditionT : IConditionT
	{
		private string variableIdField;
		private byte subindexField;
		private bool subindexSpecifiedField;
		private byte valueField;

		[XmlAttribute]
		public string variableId { get { return this.variableIdField; } set { this.variableIdField = value; } }

		[XmlAttribute]
		public byte subindex { get { return this.subindexField; } set { this.subindexField = value; } }

		[XmlIgnore]
		public bool subindexSpecified { get { return this.subindexSpecifiedField; } set { this.subindexSpecifiedField = value; } }

		[XmlAttribute]
		public byte value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class MenuSetT : IMenuSetT
	{
		private IUIMenuRefSimpleT identificationMenuField;
		private IUIMenuRefSimpleT parameterMenuField;
		private IUIMenuRefSimpleT observationMenuField;
		private IUIMenuRefSimpleT diagnosisMenuField;

		[XmlElement(Type = typeof(UIMenuRefSimpleT))]
		public IUIMenuRefSimpleT IdentificationMenu { get { return this.identificationMenuField; } set { this.identificationMenuField = value; } }

		[XmlElement(Type = typeof(UIMenuRefSimpleT))]
		public IUIMenuRefSimpleT ParameterMenu { get { return this.parameterMenuField; } set { this.parameterMenuField = value; } }

		[XmlElement(Type = typeof(UIMenuRefSimpleT))]
		public IUIMenuRefSimpleT ObservationMenu { get { return this.observationMenuField; } set { this.observationMenuField = value; } }

		[XmlElement(Type = typeof(UIMenuRefSimpleT))]
		public IUIMenuRefSimpleT DiagnosisMenu { get { return this.diagnosisMenuField; } set { this.diagnosisMenuField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UIMenuRefSimpleT : IUIMenuRefSimpleT
	{
		private string menuIdField;

		[XmlAttribute]
		public string menuId { get { return this.menuIdField; } set { this.menuIdField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UIMenuRefT : IUIMenuRefT
	{
		private IConditionT conditionField;
		private string menuIdField;

		[XmlElement(Type = typeof(ConditionT))]
		public IConditionT Condition { get { return this.conditionField; } set { this.conditionField = value; } }

		[XmlAttribute]
		public string menuId { get { return this.menuIdField; } set { this.menuIdField = value; } }
	}
}
