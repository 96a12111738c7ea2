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
	public class ProfileBodyT : IProfileBodyT
	{
		private IDeviceIdentityT deviceIdentityField;

		private IDeviceFunctionT deviceFunctionField;

		/// <remarks />
		[XmlElement(Type = typeof(DeviceIdentityT))]
		public IDeviceIdentityT DeviceIdentity
		{
			get
			{
				return this.deviceIdentityField;
			}
			set
			{
				this.deviceIdentityField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(DeviceFunctionT))]
		public IDeviceFunctionT DeviceFunction
		{
			get
			{
				return this.deviceFunctionField;
			}
			set
			{
				this.deviceFunctionField = value;
			}
		}
	}
}
