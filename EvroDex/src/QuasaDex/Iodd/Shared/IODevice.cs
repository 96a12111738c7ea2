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
	[XmlType(AnonymousType = true)]
	[XmlRoot(Namespace = "http://www.io-link.com/IODD/2010/10", IsNullable = false)]
	public class IODevice : IIODevice
	{
		private IDocumentInfoT documentInfoField;

		private IProfileHeaderT profileHeaderField;

		private IProfileBodyT profileBodyField;

		private ICommNetworkProfileT commNetworkProfileField;

		private IExternalTextCollectionT externalTextCollectionField;

		private IStampT stampField;

		/// <remarks />
		[XmlElement(Type = typeof(Concrete.DocumentInfoT))]
		public IDocumentInfoT DocumentInfo
		{
			get
			{
				return this.documentInfoField;
			}
			set
			{
				this.documentInfoField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(ProfileHeaderT))]
		public IProfileHeaderT ProfileHeader
		{
			get
			{
				return this.profileHeaderField;
			}
			set
			{
				this.profileHeaderField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(ProfileBodyT))]
		public IProfileBodyT ProfileBody
		{
			get
			{
				return this.profileBodyField;
			}
			set
			{
				this.profileBodyField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(CommNetworkProfileT))]
		public ICommNetworkProfileT CommNetworkProfile
		{
			get
			{
				return this.commNetworkProfileField;
			}
			set
			{
				this.commNetworkProfileField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(ExternalTextCollectionT))]
		public IExternalTextCollectionT ExternalTextCollection
		{
			get
			{
				return this.externalTextCollectionField;
			}
			set
			{
				this.externalTextCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(StampT))]
		public IStampT Stamp
		{
			get
			{
				return this.stampField;
			}
			set
			{
				this.stampField = value;
			}
		}
	}
}
