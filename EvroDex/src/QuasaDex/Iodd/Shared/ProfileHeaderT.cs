using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuasaDex.Iodd.Shared
{
	[GeneratedCode("xsd", "4.6.1055.0")]
	[Serializable()]
	[DebuggerStepThrough()]
	[DesignerCategory("code")]
	[XmlType()]
	public class ProfileHeaderT : IProfileHeaderT
	{
		private ProfileHeaderTProfileIdentification profileIdentificationField;

		private ProfileHeaderTProfileRevision profileRevisionField;

		private ProfileHeaderTProfileName profileNameField;

		private ProfileHeaderTProfileSource profileSourceField;

		private ProfileHeaderTProfileClassID profileClassIDField;

		private IProfileHeaderTISO15745Reference iSO15745ReferenceField;

		/// <remarks />
		public ProfileHeaderTProfileIdentification ProfileIdentification
		{
			get
			{
				return this.profileIdentificationField;
			}
			set
			{
				this.profileIdentificationField = value;
			}
		}

		/// <remarks />
		[XmlIgnore()]
		public QuasaDex.Iodd.ProfileHeaderTProfileIdentification ProfileIdentificationEnnumValue
		{
			get
			{
				return this.ProfileIdentification;
			}
			set
			{
				this.ProfileIdentification = value;
			}
		}

		/// <remarks />
		public ProfileHeaderTProfileRevision ProfileRevision
		{
			get
			{
				return this.profileRevisionField;
			}
			set
			{
				this.profileRevisionField = value;
			}
		}

		/// <remarks />
		[XmlIgnore()]
		public QuasaDex.Iodd.ProfileHeaderTProfileRevision ProfileRevisionEnumValue
		{
			get
			{
				return this.ProfileRevision;
			}
			set
			{
				this.ProfileRevision = value;
			}
		}

		/// <remarks />
		public ProfileHeaderTProfileName ProfileName
		{
			get
			{
				return this.profileNameField;
			}
			set
			{
				this.profileNameField = value;
			}
		}

		/// <remarks />
		[XmlIgnore()]
		public QuasaDex.Iodd.ProfileHeaderTProfileName ProfileNameEnumValue
		{
			get
			{
				return this.ProfileName;
			}
			set
			{
				this.ProfileName = value;
			}
		}

		/// <remarks />
		public ProfileHeaderTProfileSource ProfileSource
		{
			get
			{
				return this.profileSourceField;
			}
			set
			{
				this.profileSourceField = value;
			}
		}

		/// <remarks />
		[XmlIgnore()]
		public QuasaDex.Iodd.ProfileHeaderTProfileSource ProfileSourceEnumValue
		{
			get
			{
				return this.ProfileSource;
			}
			set
			{
				this.ProfileSource = value;
			}
		}

		/// <remarks />
		public ProfileHeaderTProfileClassID ProfileClassID
		{
			get
			{
				return this.profileClassIDField;
			}
			set
			{
				this.profileClassIDField = value;
			}
		}

		/// <remarks />
		[XmlIgnore()]
		public QuasaDex.Iodd.ProfileHeaderTProfileClassID ProfileClassIDEnumValue
		{
			get
			{
				return this.ProfileClassID;
			}
			set
			{
				this.ProfileClassID = value;
			}
		}


		/// <remarks />
		[XmlElement(Type = typeof(ProfileHeaderTISO15745Reference))]
		public IProfileHeaderTISO15745Reference ISO15745Reference
		{
			get
			{
				return this.iSO15745ReferenceField;
			}
			set
			{
				this.iSO15745ReferenceField = value;
			}
		}
	}
}
