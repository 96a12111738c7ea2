namespace QuasaDex.Iodd
{
	using System.Xml.Serialization;
	using System;

	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public enum AccessRightsT
    {
		
		/// <remarks/>
		ro,
		
		/// <remarks/>
		rw,
		
		/// <remarks/>
		wo,
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public interface IAbstractValueT {
		
		ITextRefT Name {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public interface IAbstractVariableT {
		
		IRecordItemInfoT[] RecordItemInfo {get; set;}
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		AccessRightsT accessRightsEnumValue {get; set;}
		
		bool dynamic {get; set;}
		
		bool modifiesOtherVariables {get; set;}
		
		bool excludedFromDataStorage {get; set;}
		
		object Item {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IArrayT {
		
		object Item {get; set;}
		
		byte count {get; set;}
		
		bool subindexAccessSupported {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IBooleanT {
		
		IBooleanValueT[] SingleValue {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IBooleanValueT {
		
		bool value {get; set;}
		
		ITextRefT Name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public interface IButtonT {
		
		ITextRefT Description { get; set;}
		
		ITextRefT ActionStartedMessage { get; set;}
		
		string buttonValue { get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface ICableConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public interface IComplexDatatypeT {
		
		bool subindexAccessSupported {get; set;}
		
		string id {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IConditionT {
		
		string variableId {get; set;}
		
		byte subindex {get; set;}
		
		bool subindexSpecified {get; set;}
		
		byte value {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public enum CharacterEncodingT
    {
		
		/// <remarks/>
		[XmlEnum("UTF-8")]
		UTF8,
		
		/// <remarks/>
		[XmlEnum("US-ASCII")]
		USASCII,
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDataItemT {
		
		object Item {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDatatypeCollectionT {
		
		IDatatypeT[] Datatype {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDatatypeRefT {
		
		string datatypeId {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public interface IDatatypeT {
		
		string id {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDeviceFunctionT {
		
		IFeaturesT Features {get; set;}
		
		IDatatypeCollectionT DatatypeCollection {get; set;}
		
		IVariableCollectionT VariableCollection {get; set;}
		
		IProcessDataCollectionT ProcessDataCollection {get; set;}
		
		IErrorTypeCollectionT ErrorTypeCollection {get; set;}
		
		IEventCollectionT EventCollection {get; set;}
		
		IUnitCollectionT UnitCollection {get; set;}
		
		IUserInterfaceT UserInterface {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDeviceIdentityT {
		
		ITextRefT VendorText {get; set;}
		
		ITextRefT VendorUrl {get; set;}
		
		IDeviceIdentityTVendorLogo VendorLogo { get; set;}
		
		ITextRefT DeviceName {get; set;}
		
		ITextRefT DeviceFamily {get; set;}
		
		IDeviceVariantCollectionT DeviceVariantCollection {get; set;}
		
		ushort vendorId {get; set;}
		
		string vendorName {get; set;}
		
		uint deviceId {get; set;}
		
		uint[] additionalDeviceIds {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDeviceIdentityTVendorLogo {
		
		string name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDeviceVariantCollectionT {
		
		IDeviceVariantT[] DeviceVariant {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDeviceVariantT {
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		string productId {get; set;}
		
		string deviceSymbol {get; set;}
		
		string deviceIcon {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IDocumentInfoT {
		
		string version {get; set;}
		
		System.DateTime releaseDate {get; set;}
		
		string copyright {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IErrorType129T {
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		byte code {get; set;}
		
		bool codeSpecified {get; set;}
		
		byte additionalCode {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IErrorTypeCollectionT {
		
		IStdErrorTypeRefT[] StdErrorTypeRef {get; set;}
		
		IErrorType129T[] ErrorType {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IErrorTypeT {
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		byte code {get; set;}
		
		bool codeSpecified {get; set;}
		
		byte additionalCode {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IEventCollectionT {
		
		IStdEventRefT[] StdEventRef {get; set;}
		
		IEventDescT[] Event {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IEventDescT {
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		ushort code {get; set;}
		
		EventDescTType typeEnumValue {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public enum EventDescTType
    {
		
		/// <remarks/>
		Notification,
		
		/// <remarks/>
		Warning,
		
		/// <remarks/>
		Error,
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IExternalTextCollectionT {
		
		IPrimaryLanguageT PrimaryLanguage {get; set;}
		
		ILanguageT[] Language {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IExternalTextDocumentT {
		
		IDocumentInfoT DocumentInfo {get; set;}
		
		ILanguageT Language {get; set;}
		
		IStampT Stamp {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IFeaturesT {
		
		ISupportedAccessLocksT SupportedAccessLocks {get; set;}
		
		bool blockParameter {get; set;}
		
		bool dataStorage {get; set;}
		
		ushort[] profileCharacteristic {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IFloat32T {
		
		IAbstractValueT[] Items {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IFloat32ValueRangeT {
		
		float lowerValue {get; set;}
		
		float upperValue {get; set;}
		
		ITextRefT Name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IFloat32ValueT {
		
		float value {get; set;}
		
		ITextRefT Name { get; set;}
    }
	

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIODevice {
		
		IDocumentInfoT DocumentInfo {get; set;}
		
		IProfileHeaderT ProfileHeader {get; set;}
		
		IProfileBodyT ProfileBody {get; set;}

		ICommNetworkProfileT CommNetworkProfile {get; set;}
		
		IExternalTextCollectionT ExternalTextCollection {get; set;}
		
		IStampT Stamp {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public enum IOLinkCommNetworkProfileTCompatibleWith
    {
		
		/// <remarks/>
		V10,
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
    public enum IOLinkPhysicalLayerTBitrate
    {
		
		/// <remarks/>
		COM1,
		
		/// <remarks/>
		COM2,
		
		/// <remarks/>
		COM3,
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkCommNetworkProfileT {

		IIOLinkTransportLayersT TransportLayers {get; set;}
		
		IIOLinkTestT Test {get; set;}
		
		string iolinkRevision {get; set;}
		
		IOLinkCommNetworkProfileTCompatibleWith compatibleWithEnumValue {get; set;}

		bool compatibleWithSpecified {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkPhysicalLayerT {
		
		IConnectionT[] Connection {get; set;}

		IOLinkPhysicalLayerTBitrate bitrateEnumValue {get; set;}
		
		uint minCycleTime {get; set;}
		
		bool sioSupported {get; set;}
		
		byte mSequenceCapability {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkTestConfig7T {
		
		IIOLinkTestEventT[] EventTrigger {get; set;}
		
		ushort index {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkTestConfigT {
		
		ushort index {get; set;}
		
		string testValue {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkTestEventT {
		
		byte appearValue {get; set;}
		
		byte disappearValue {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkTestT {
		
		IIOLinkTestConfigT Config1 {get; set;}
		
		IIOLinkTestConfigT Config2 {get; set;}
		
		IIOLinkTestConfigT Config3 {get; set;}
		
		IIOLinkTestConfig7T Config7 {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIOLinkTransportLayersT {
		
		IIOLinkPhysicalLayerT PhysicalLayer {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIntegerT {
		
		IAbstractValueT[] Items {get; set;}
		
		ushort bitLength {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIntegerValueRangeT {
		
		long lowerValue {get; set;}
		
		long upperValue {get; set;}
		
		ITextRefT Name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IIntegerValueT {
		
		long value {get; set;}
		
		ITextRefT Name { get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface ILanguageT {
		
		ITextDefinitionT[] Items {get; set;}
		
		ItemsChoiceType[] ItemsElementNameEnumValues {get; set;}
		
		string lang {get; set;}

    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IM124ConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IM125ConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IM5ConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IM8ConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IMenuCollectionT {
		
		IMenuT[] Menu {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IMenuSetT {
		
		IUIMenuRefSimpleT IdentificationMenu {get; set;}
		
		IUIMenuRefSimpleT ParameterMenu {get; set;}
		
		IUIMenuRefSimpleT ObservationMenu {get; set;}
		
		IUIMenuRefSimpleT DiagnosisMenu {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IMenuT {
		
		ITextRefT Name {get; set;}
		
		object[] Items {get; set;}
		
		string id {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface INumberT {
		
		string id {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IObjectT {
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IOctetStringT {
		
		byte fixedLength {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IOtherConnectionT {
		
		IProductRefT[] ProductRef {get; set;}
		
		ITextRefT Description {get; set;}
		
		IWireT Wire1 {get; set;}
		
		IWireT Wire2 {get; set;}
		
		IWireT Wire3 {get; set;}
		
		IWireT Wire4 {get; set;}
		
		IWireT Wire5 {get; set;}
		
		IWireT Wire6 {get; set;}
		
		IWireT Wire7 {get; set;}
		
		IWireT Wire8 {get; set;}
		
		IWireT Wire9 {get; set;}
		
		string connectionSymbol {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IPrimaryLanguageT {
		
		ITextDefinitionT[] Items {get; set;}
		
		ItemsChoiceType[] ItemsElementNameEnumValues {get; set;}
		
		string lang {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataCollectionT {
		
		IProcessDataT[] ProcessData {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataInUnionT {
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataInfoT {
		
		decimal gradient {get; set;}
		
		bool gradientSpecified {get; set;}
		
		decimal offset {get; set;}
		
		bool offsetSpecified {get; set;}
		
		string unitCode {get; set;}
		
		string displayFormat {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataItemT {

		ITextRefT Name {get; set;}
		
		ushort bitLength {get; set;}
		
		object Item {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataOutUnionT {
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataRecordItemInfoT {
		
		byte subindex {get; set;}
		
		decimal gradient {get; set;}
		
		bool gradientSpecified {get; set;}
		
		decimal offset {get; set;}
		
		bool offsetSpecified {get; set;}
		
		string unitCode {get; set;}
		
		string displayFormat {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataRefT {
		
		IProcessDataInfoT[] Items {get; set;}
		
		string processDataId {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataT {
		
		IConditionT Condition {get; set;}
		
		IProcessDataItemT ProcessDataIn {get; set;}
		
		IProcessDataItemT ProcessDataOut {get; set;}
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProcessDataUnionT {
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProductRefT {
		
		string productId {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProfileBodyT {
		
		IDeviceIdentityT DeviceIdentity {get; set;}

		IDeviceFunctionT DeviceFunction {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProfileHeaderT {
		
		ProfileHeaderTProfileIdentification ProfileIdentificationEnnumValue {get; set;}
		
		ProfileHeaderTProfileRevision ProfileRevisionEnumValue {get; set;}
		
		ProfileHeaderTProfileName ProfileNameEnumValue { get; set;}
		
		ProfileHeaderTProfileSource ProfileSourceEnumValue {get; set;}
		
		ProfileHeaderTProfileClassID ProfileClassIDEnumValue {get; set;}
		
		IProfileHeaderTISO15745Reference ISO15745Reference {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IProfileHeaderTISO15745Reference {
		
		string ISO15745Part { get; set;}
		
		string ISO15745Edition{ get; set;}
		
		string ProfileTechnology {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IRecordItemInfoT {
		
		byte subindex {get; set;}
		
		string defaultValue {get; set;}
		
		bool modifiesOtherVariables {get; set;}
		
		bool excludedFromDataStorage {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IRecordItemT {
		
		object Item {get; set;}
		
		ITextRefT Name {get; set;}
		
		ITextRefT Description {get; set;}
		
		byte subindex {get; set;}
		
		ushort bitOffset {get; set;}
		
		AccessRightsT accessRightRestrictionEnumValue {get; set;}

		bool accessRightRestrictionSpecified {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IRecordT {
		
		IRecordItemT[] RecordItem {get; set;}
		
		ushort bitLength {get; set;}
		
		bool subindexAccessSupported {get; set;}
		
		string id {get; set;}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface ISimpleDatatypeT {
		
		string id {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface ISingleValueT {
		
		ITextRefT Name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStampT {
		
		IStampTChecker Checker {get; set;}
		
		uint crc {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStampTChecker {
		
		string name {get; set;}
		
		string version {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdDataItemRefT {
		
		object[] Items {get; set;}
		
		string defaultValue {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdDataItemRefTSingleValue {
		
		string value {get; set;}
		
		ITextRefT Name { get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdDataItemRefTValueRange {
		
		string lowerValue {get; set;}
		
		string upperValue {get; set;}
		
		ITextRefT Name {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdErrorTypeRefT {
		
		byte code {get; set;}

		bool codeSpecified {get; set;}

		byte additionalCode {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdEventRefT {
		
		ushort code {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdRecordItemRefT {
		
		byte subindex {get; set;}
		
		object[] Items {get; set;}
		
		string defaultValue {get; set;}
    }
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdSingleValueRefT {
		
		string value {get; set;}
    }

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.4.1")]
	public interface IStdVariableRefT {
		
		IStdRecordItemRefT[] StdRecordItemRef {get; set;} 
		
		string id {get; set;}
		
		byte fixedLengthRestriction {get; set;}
		
		bool fixedLengthRestrictionSpecified {get; set;}
		
		bool excludedFromDataStorage {get; set;}
		
		object[] Items {get; set;}
		
		string defaultValue {get; set;}
    }
}
