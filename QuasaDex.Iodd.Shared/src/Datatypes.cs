using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public abstract class NumberT : SimpleDatatypeT, INumberT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UIntegerT : NumberT, IUIntegerT
	{
		private IAbstractValueT[] itemsField;
		private ushort bitLengthField;

		[XmlElement("SingleValue", typeof(UIntegerValueT))]
		[XmlElement("ValueRange", typeof(UIntegerValueRangeT))]
		public IAbstractValueT[] Items { get { return this.itemsField; } set { this.itemsField = value; } }

		[XmlAttribute]
		public ushort bitLength { get { return this.bitLengthField; } set { this.bitLengthField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class IntegerT : NumberT, IIntegerT
	{
		private IAbstractValueT[] itemsField;
		private ushort bitLengthField;

		[XmlElement("SingleValue", typeof(IntegerValueT))]
		[XmlElement("ValueRange", typeof(IntegerValueRangeT))]
		public IAbstractValueT[] Items { get { return this.itemsField; } set { this.itemsField = value; } }

		[XmlAttribute]
		public ushort bitLength { get { return this.bitLengthField; } set { this.bitLengthField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class Float32T : NumberT, IFloat32T
	{
		private IAbstractValueT[] itemsField;

		[XmlElement("SingleValue", typeof(Float32ValueT))]
		[XmlElement("ValueRange", typeof(Float32ValueRangeT))]
		public IAbstractValueT[] Items { get { return this.itemsField; } set { this.itemsField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class TimeT : SimpleDatatypeT, ITimeT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ArrayT : ComplexDatatypeT, IArrayT
	{
		private object itemField;
		private byte countField;

		[XmlElement("SimpleDatatype", typeof(SimpleDatatypeT))]
		[XmlElement("DatatypeRef", typeof(DatatypeRefT))]
		public object Item { get { return this.itemField; } set { this.itemField = value; } }

		[XmlAttribute]
		public byte count { get { return this.countField; } set { this.countField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public abstract class ProcessDataUnionT : DatatypeT, IProcessDataUnionT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ProcessDataInUnionT : ProcessDataUnionT, IProcessDataInUnionT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class ProcessDataOutUnionT : ProcessDataUnionT, IProcessDataOutUnionT
	{
	}
}
