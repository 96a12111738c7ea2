using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	/// <summary>
	/// Nothing reads the network profile: its children are skipped.
	/// </summary>
	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType]
	public class CommNetworkProfileT : ICommNetworkProfileT
	{
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
	public class DeviceIdentityTVendorLogo : IDeviceIdentityTVendorLogo
	{
		private string nameField;

		[XmlAttribute]
		public string name { get { return this.nameField; } set { this.nameField = value; } }
	}

	[GeneratedCode("xsd", "4.6.1055.0"), Serializable, DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
	public class StampTChecker : IStampTChecker
	{
		private string nameField;
		private string versionField;

		[XmlAttribute]
		public string name { get { return this.nameField; } set { this.nameField = value; } }

		[XmlAttribute]
		public string version { get { return this.versionField; } set { this.versionField = value; } }
	}
}
