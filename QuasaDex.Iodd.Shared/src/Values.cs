using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public abstract class SingleValueT : AbstractValueT, ISingleValueT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UIntegerValueT : SingleValueT, IUIntegerValueT
	{
		private ulong valueField;

		[XmlAttribute]
		public ulong value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class IntegerValueT : SingleValueT, IIntegerValueT
	{
		private long valueField;

		[XmlAttribute]
		public long value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class Float32ValueT : SingleValueT, IFloat32ValueT
	{
		private float valueField;

		[XmlAttribute]
		public float value { get { return this.valueField; } set { this.valueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class UIntegerValueRangeT : ValueRangeT, IUIntegerValueRangeT
	{
		private ulong lowerValueField;
		private ulong upperValueField;

		[XmlAttribute]
		public ulong lowerValue { get { return this.lowerValueField; } set { this.lowerValueField = value; } }

		[XmlAttribute]
		public ulong upperValue { get { return this.upperValueField; } set { this.upperValueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class IntegerValueRangeT : ValueRangeT, IIntegerValueRangeT
	{
		private long lowerValueField;
		private long upperValueField;

		[XmlAttribute]
		public long lowerValue { get { return this.lowerValueField; } set { this.lowerValueField = value; } }

		[XmlAttribute]
		public long upperValue { get { return this.upperValueField; } set { this.upperValueField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class Float32ValueRangeT : ValueRangeT, IFloat32ValueRangeT
	{
		private float lowerValueField;
		private float upperValueField;

		[XmlAttribute]
		public float lowerValue { get { return this.lowerValueField; } set { this.lowerValueField = value; } }

		[XmlAttribute]
		public float upperValue { get { return this.upperValueField; } set { this.upperValueField = value; } }
	}
}
