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
	public class DeviceFunctionT : IDeviceFunctionT
	{
		private IFeaturesT featuresField;

		private IDatatypeCollectionT datatypeCollectionField;

		private IVariableCollectionT variableCollectionField;

		private IProcessDataCollectionT processDataCollectionField;

		private IErrorTypeCollectionT errorTypeCollectionField;

		private IEventCollectionT eventCollectionField;

		private IUnitCollectionT unitCollectionField;

		private IUserInterfaceT userInterfaceField;

		/// <remarks />
		[XmlElement(Type = typeof(FeaturesT))]
		public IFeaturesT Features
		{
			get
			{
				return this.featuresField;
			}
			set
			{
				this.featuresField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(DatatypeCollectionT))]
		public IDatatypeCollectionT DatatypeCollection
		{
			get
			{
				return this.datatypeCollectionField;
			}
			set
			{
				this.datatypeCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(VariableCollectionT))]
		public IVariableCollectionT VariableCollection
		{
			get
			{
				return this.variableCollectionField;
			}
			set
			{
				this.variableCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(ProcessDataCollectionT))]
		public IProcessDataCollectionT ProcessDataCollection
		{
			get
			{
				return this.processDataCollectionField;
			}
			set
			{
				this.processDataCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(ErrorTypeCollectionT))]
		public IErrorTypeCollectionT ErrorTypeCollection
		{
			get
			{
				return this.errorTypeCollectionField;
			}
			set
			{
				this.errorTypeCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(EventCollectionT))]
		public IEventCollectionT EventCollection
		{
			get
			{
				return this.eventCollectionField;
			}
			set
			{
				this.eventCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(UnitCollectionT))]
		public IUnitCollectionT UnitCollection
		{
			get
			{
				return this.unitCollectionField;
			}
			set
			{
				this.unitCollectionField = value;
			}
		}

		/// <remarks />
		[XmlElement(Type = typeof(UserInterfaceT))]
		public IUserInterfaceT UserInterface
		{
			get
			{
				return this.userInterfaceField;
			}
			set
			{
				this.userInterfaceField = value;
			}
		}
	}
}
