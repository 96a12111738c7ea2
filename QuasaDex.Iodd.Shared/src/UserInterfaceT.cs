namespace QuasaDex.Iodd.Shared
{
    using System.Xml.Serialization;

    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute()]
    public class UserInterfaceT : IUserInterfaceT
    {
        
        private IProcessDataRefT[] processDataRefCollectionField;
        
        private IMenuCollectionT menuCollectionField;
        
        private IMenuSetT observerRoleMenuSetField;
        
        private IMenuSetT maintenanceRoleMenuSetField;
        
        private IMenuSetT specialistRoleMenuSetField;
        
        private IMenuSetT manufacturerRoleMenuSetField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ProcessDataRef", IsNullable=false, Type=typeof(ProcessDataRefT))]
        public IProcessDataRefT[] ProcessDataRefCollection
        {
            get
            {
                return this.processDataRefCollectionField;
            }
            set
            {
                this.processDataRefCollectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MenuCollectionT))]
        public IMenuCollectionT MenuCollection
        {
            get
            {
                return this.menuCollectionField;
            }
            set
            {
                this.menuCollectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MenuSetT))]
        public IMenuSetT ObserverRoleMenuSet
        {
            get
            {
                return this.observerRoleMenuSetField;
            }
            set
            {
                this.observerRoleMenuSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MenuSetT))]
        public IMenuSetT MaintenanceRoleMenuSet
        {
            get
            {
                return this.maintenanceRoleMenuSetField;
            }
            set
            {
                this.maintenanceRoleMenuSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MenuSetT))]
        public IMenuSetT SpecialistRoleMenuSet
        {
            get
            {
                return this.specialistRoleMenuSetField;
            }
            set
            {
                this.specialistRoleMenuSetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(MenuSetT))]
        public IMenuSetT ManufacturerRoleMenuSet
        {
            get
            {
                return this.manufacturerRoleMenuSetField;
            }
            set
            {
                this.manufacturerRoleMenuSetField = value;
            }
        }
    }   
}
