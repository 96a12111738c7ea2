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
	public class StampT : IStampT
	{
		private IStampTChecker checkerField;

		private uint crcField;

		/// <remarks />
		[XmlElement(Type = typeof(StampTChecker))]
		public IStampTChecker Checker
		{
			get
			{
				return this.checkerField;
			}
			set
			{
				this.checkerField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public uint crc
		{
			get
			{
				return this.crcField;
			}
			set
			{
				this.crcField = value;
			}
		}
	}
}
