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
	public class ProfileHeaderTISO15745Reference : IProfileHeaderTISO15745Reference
	{

		private string iSO15745PartField;

		private string iSO15745EditionField;

		private string profileTechnologyField;

		public ProfileHeaderTISO15745Reference()
		{
			this.iSO15745PartField = "1";
			this.iSO15745EditionField = "1";
			this.profileTechnologyField = "IODD";
		}

		/// <remarks />
		[XmlElement(DataType = "positiveInteger")]
		public string ISO15745Part
		{
			get
			{
				return this.iSO15745PartField;
			}
			set
			{
				this.iSO15745PartField = value;
			}
		}

		/// <remarks />
		[XmlElement(DataType = "positiveInteger")]
		public string ISO15745Edition
		{
			get
			{
				return this.iSO15745EditionField;
			}
			set
			{
				this.iSO15745EditionField = value;
			}
		}

		/// <remarks />
		public string ProfileTechnology
		{
			get
			{
				return this.profileTechnologyField;
			}
			set
			{
				this.profileTechnologyField = value;
			}
		}
	}
}
