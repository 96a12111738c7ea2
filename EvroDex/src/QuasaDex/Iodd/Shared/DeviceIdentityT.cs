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
	public class DeviceIdentityT : IDeviceIdentityT
	{
		private ITextRefT vendorTextField;

		private ITextRefT vendorUrlField;

		private IDeviceIdentityTVendorLogo vendorLogoField;

		private ITextRefT deviceNameField;

		private ITextRefT deviceFamilyField;

		private IDeviceVariantCollectionT deviceVariantCollectionField;

		private ushort vendorIdField;

		private string vendorNameField;

		private uint deviceIdField;

		private uint[] additionalDeviceIdsField;

		/// <remarks />
		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT VendorText
		{
			get
			{
				return this.vendorTextField;
			}
			set
			{
				this.vendorTextField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT VendorUrl
		{
			get
			{
				return this.vendorUrlField;
			}
			set
			{
				this.vendorUrlField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(DeviceIdentityTVendorLogo))]
		public IDeviceIdentityTVendorLogo VendorLogo
		{
			get
			{
				return this.vendorLogoField;
			}
			set
			{
				this.vendorLogoField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT DeviceName
		{
			get
			{
				return this.deviceNameField;
			}
			set
			{
				this.deviceNameField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(TextRefT))]
		public ITextRefT DeviceFamily
		{
			get
			{
				return this.deviceFamilyField;
			}
			set
			{
				this.deviceFamilyField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(DeviceVariantCollectionT))]
		public IDeviceVariantCollectionT DeviceVariantCollection
		{
			get
			{
				return this.deviceVariantCollectionField;
			}
			set
			{
				this.deviceVariantCollectionField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public ushort vendorId
		{
			get
			{
				return this.vendorIdField;
			}
			set
			{
				this.vendorIdField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public string vendorName
		{
			get
			{
				return this.vendorNameField;
			}
			set
			{
				this.vendorNameField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public uint deviceId
		{
			get
			{
				return this.deviceIdField;
			}
			set
			{
				this.deviceIdField = value;
			}
		}

		/// <remarks />
		[XmlAttribute()]
		public uint[] additionalDeviceIds
		{
			get
			{
				return this.additionalDeviceIdsField;
			}
			set
			{
				this.additionalDeviceIdsField = value;
			}
		}
	}
}
