#pragma warning disable 1591

namespace EvroDex.UI.Droid {
	
	
	/// <summary>
	///  Wrapper for Android resources.
	/// </summary>
	public partial class Resource {

		/// <summary>
		///  Wrapper for string resources.
		/// </summary>
		public partial class String {
			
			// aapt resource value: 0x7f0d00c5
			public const int AbstractContactViewModelMailContactMailAddress = 2131558597;
			
			// aapt resource value: 0x7f0d00c9
			public const int AbstractContactViewModelMailContactMailAlertDeclineButtonTitle = 2131558601;
			
			// aapt resource value: 0x7f0d00c7
			public const int AbstractContactViewModelMailContactMailAlertMessage = 2131558599;
			
			// aapt resource value: 0x7f0d00c8
			public const int AbstractContactViewModelMailContactMailAlertOkButtonTitle = 2131558600;
			
			// aapt resource value: 0x7f0d00c6
			public const int AbstractContactViewModelMailContactMailAlertTitle = 2131558598;
			
			// aapt resource value: 0x7f0d00cd
			public const int AbstractContactViewModelPhoneContactPhoneAlertDeclineButtonTitle = 2131558605;
			
			// aapt resource value: 0x7f0d00cb
			public const int AbstractContactViewModelPhoneContactPhoneAlertMessage = 2131558603;
			
			// aapt resource value: 0x7f0d00cc
			public const int AbstractContactViewModelPhoneContactPhoneAlertOkButtonTitle = 2131558604;
			
			// aapt resource value: 0x7f0d00ca
			public const int AbstractContactViewModelPhoneContactPhoneAlertTitle = 2131558602;
			
			// aapt resource value: 0x7f0d00c4
			public const int AbstractContactViewModelPhoneContactPhoneNumber = 2131558596;
			
			// aapt resource value: 0x7f0d005c
			public const int AbstractCsddMenuViewModelChangeUserLevelAlertDeclineButtonTitle = 2131558492;
			
			// aapt resource value: 0x7f0d005d
			public const int AbstractCsddMenuViewModelChangeUserLevelAlertDeclineButtonTitleIOS = 2131558493;
			
			// aapt resource value: 0x7f0d005b
			public const int AbstractCsddMenuViewModelChangeUserLevelAlertTitle = 2131558491;
			
			// aapt resource value: 0x7f0d005f
			public const int AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertMessage = 2131558495;
			
			// aapt resource value: 0x7f0d005e
			public const int AbstractCsddMenuViewModelInvalidDeviceTemplateNameAlertTitle = 2131558494;
			
			// aapt resource value: 0x7f0d00d7
			public const int AbstractWebViewViewModelAlertDeclineButtonText = 2131558615;
			
			// aapt resource value: 0x7f0d00d6
			public const int AbstractWebViewViewModelAlertOkButton = 2131558614;
			
			// aapt resource value: 0x7f0d00d5
			public const int AbstractWebViewViewModelWebSiteAlertMessage = 2131558613;
			
			// aapt resource value: 0x7f0d00d4
			public const int AbstractWebViewViewModelWebSiteAlertTitle = 2131558612;
			
			// aapt resource value: 0x7f0d0039
			public const int CommonCancel = 2131558457;
			
			// aapt resource value: 0x7f0d003b
			public const int CommonError = 2131558459;
			
			// aapt resource value: 0x7f0d003f
			public const int CommonInformation = 2131558463;
			
			// aapt resource value: 0x7f0d003d
			public const int CommonNo = 2131558461;
			
			// aapt resource value: 0x7f0d0038
			public const int CommonOk = 2131558456;
			
			// aapt resource value: 0x7f0d003a
			public const int CommonRetry = 2131558458;
			
			// aapt resource value: 0x7f0d003e
			public const int CommonUnexpectedError = 2131558462;
			
			// aapt resource value: 0x7f0d003c
			public const int CommonYes = 2131558460;
			
			// aapt resource value: 0x7f0d0073
			public const int ConfiguredProductViewModelCsddButtonAlertMessage = 2131558515;
			
			// aapt resource value: 0x7f0d0072
			public const int ConfiguredProductViewModelCsddButtonAlertTitle = 2131558514;
			
			// aapt resource value: 0x7f0d0071
			public const int ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertCancelButtonTitle = 2131558513;
			
			// aapt resource value: 0x7f0d0070
			public const int ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertConfirmButtonTitle = 2131558512;
			
			// aapt resource value: 0x7f0d006f
			public const int ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertMessage = 2131558511;
			
			// aapt resource value: 0x7f0d006e
			public const int ConfiguredProductViewModelDeleteDeviceTemplateConfirmationAlertTitle = 2131558510;
			
			// aapt resource value: 0x7f0d0067
			public const int ConfiguredProductViewModelDeleteTitle = 2131558503;
			
			// aapt resource value: 0x7f0d006a
			public const int ConfiguredProductViewModelDeviceTemplateAlertMessage = 2131558506;
			
			// aapt resource value: 0x7f0d0060
			public const int ConfiguredProductViewModelDeviceTemplateImportetAlertMessage = 2131558496;
			
			// aapt resource value: 0x7f0d0065
			public const int ConfiguredProductViewModelDoneBarButtonItemTitle = 2131558501;
			
			// aapt resource value: 0x7f0d006c
			public const int ConfiguredProductViewModelDuplicateDeviceTemplateAlertConfirmButtonTitle = 2131558508;
			
			// aapt resource value: 0x7f0d006d
			public const int ConfiguredProductViewModelDuplicateDeviceTemplateAlertDeclineButtonTitle = 2131558509;
			
			// aapt resource value: 0x7f0d006b
			public const int ConfiguredProductViewModelDuplicateDeviceTemplateAlertMessage = 2131558507;
			
			// aapt resource value: 0x7f0d0069
			public const int ConfiguredProductViewModelDuplicateDeviceTemplateAlertTitle = 2131558505;
			
			// aapt resource value: 0x7f0d0064
			public const int ConfiguredProductViewModelDuplicateTitle = 2131558500;
			
			// aapt resource value: 0x7f0d0063
			public const int ConfiguredProductViewModelLoadFromMyConfiguredProductsTitle = 2131558499;
			
			// aapt resource value: 0x7f0d0068
			public const int ConfiguredProductViewModelNameTitle = 2131558504;
			
			// aapt resource value: 0x7f0d0066
			public const int ConfiguredProductViewModelShareTitle = 2131558502;
			
			// aapt resource value: 0x7f0d0061
			public const int ConfiguredProductViewModelTitle = 2131558497;
			
			// aapt resource value: 0x7f0d0062
			public const int ConfiguredProductViewModelUserLevelTitle = 2131558498;
			
			// aapt resource value: 0x7f0d00d3
			public const int ContactViewModelTitle = 2131558611;
			
			// aapt resource value: 0x7f0d0041
			public const int DefaultExceptionMessage = 2131558465;
			
			// aapt resource value: 0x7f0d0040
			public const int DefaultExceptionTitle = 2131558464;
			
			// aapt resource value: 0x7f0d007a
			public const int DeviceViewModelAddToMyConfiguredProductsTitle = 2131558522;
			
			// aapt resource value: 0x7f0d007d
			public const int DeviceViewModelApplicationResetTitle = 2131558525;
			
			// aapt resource value: 0x7f0d0097
			public const int DeviceViewModelBluetoothStateOffHint = 2131558551;
			
			// aapt resource value: 0x7f0d0096
			public const int DeviceViewModelBluetoothStateTurningOffHint = 2131558550;
			
			// aapt resource value: 0x7f0d0095
			public const int DeviceViewModelBluetoothStateTurningOnHint = 2131558549;
			
			// aapt resource value: 0x7f0d0094
			public const int DeviceViewModelBluetoothStateUnauthorizedHint = 2131558548;
			
			// aapt resource value: 0x7f0d0093
			public const int DeviceViewModelBluetoothStateUnavailableHint = 2131558547;
			
			// aapt resource value: 0x7f0d0092
			public const int DeviceViewModelBluetoothStateUnknownHint = 2131558546;
			
			// aapt resource value: 0x7f0d0077
			public const int DeviceViewModelCyclicUploadFromDeviceTitle = 2131558519;
			
			// aapt resource value: 0x7f0d0084
			public const int DeviceViewModelDeviceConnectionFailedAlertMessage = 2131558532;
			
			// aapt resource value: 0x7f0d0083
			public const int DeviceViewModelDeviceConnectionFailedAlertTitle = 2131558531;
			
			// aapt resource value: 0x7f0d008a
			public const int DeviceViewModelDeviceDisconnectedUnexpectedlyAlertMessage = 2131558538;
			
			// aapt resource value: 0x7f0d0089
			public const int DeviceViewModelDeviceDisconnectedUnexpectedlyAlertTitle = 2131558537;
			
			// aapt resource value: 0x7f0d007e
			public const int DeviceViewModelDeviceResetTitle = 2131558526;
			
			// aapt resource value: 0x7f0d0078
			public const int DeviceViewModelDownloadToDeviceTitle = 2131558520;
			
			// aapt resource value: 0x7f0d0082
			public const int DeviceViewModelEmptyStateMessage = 2131558530;
			
			// aapt resource value: 0x7f0d008f
			public const int DeviceViewModelErrorInfoHint = 2131558543;
			
			// aapt resource value: 0x7f0d008d
			public const int DeviceViewModelErrorNotificationHint = 2131558541;
			
			// aapt resource value: 0x7f0d008e
			public const int DeviceViewModelErrorWarningHint = 2131558542;
			
			// aapt resource value: 0x7f0d0088
			public const int DeviceViewModelExceptionDuringNominalWorkingAlertMessage = 2131558536;
			
			// aapt resource value: 0x7f0d0087
			public const int DeviceViewModelExceptionDuringNominalWorkingAlertTitle = 2131558535;
			
			// aapt resource value: 0x7f0d0080
			public const int DeviceViewModelLastConfigurationTitle = 2131558528;
			
			// aapt resource value: 0x7f0d007b
			public const int DeviceViewModelLoadFromMyConfiguredProductsTitle = 2131558523;
			
			// aapt resource value: 0x7f0d0090
			public const int DeviceViewModelNotificationDismissButtonTitle = 2131558544;
			
			// aapt resource value: 0x7f0d0091
			public const int DeviceViewModelNotificationDismissButtonTitleIOS = 2131558545;
			
			// aapt resource value: 0x7f0d007f
			public const int DeviceViewModelPasswordTitle = 2131558527;
			
			// aapt resource value: 0x7f0d007c
			public const int DeviceViewModelRestoreFactorySettingsTitle = 2131558524;
			
			// aapt resource value: 0x7f0d0079
			public const int DeviceViewModelSaveParametersTitle = 2131558521;
			
			// aapt resource value: 0x7f0d0081
			public const int DeviceViewModelSerialNumberTitle = 2131558529;
			
			// aapt resource value: 0x7f0d0074
			public const int DeviceViewModelTitle = 2131558516;
			
			// aapt resource value: 0x7f0d0099
			public const int DeviceViewModelUnknownEventDescriptionFormat = 2131558553;
			
			// aapt resource value: 0x7f0d0098
			public const int DeviceViewModelUnknownEventTitle = 2131558552;
			
			// aapt resource value: 0x7f0d0086
			public const int DeviceViewModelUnsupportedDeviceAlertMessage = 2131558534;
			
			// aapt resource value: 0x7f0d0085
			public const int DeviceViewModelUnsupportedDeviceAlertTitle = 2131558533;
			
			// aapt resource value: 0x7f0d0076
			public const int DeviceViewModelUploadFromDeviceTitle = 2131558518;
			
			// aapt resource value: 0x7f0d0075
			public const int DeviceViewModelUserLevelTitle = 2131558517;
			
			// aapt resource value: 0x7f0d008c
			public const int DeviceViewModelWrongPasswordInUserLevelChangeAlertMessage = 2131558540;
			
			// aapt resource value: 0x7f0d008b
			public const int DeviceViewModelWrongPasswordInUserLevelChangeAlertTitle = 2131558539;
			
			// aapt resource value: 0x7f0d0054
			public const int DevicesViewModelBluetoothMustGrantPermissionInSystemSettingsAlertMessage = 2131558484;
			
			// aapt resource value: 0x7f0d0053
			public const int DevicesViewModelBluetoothMustGrantPermissionInSystemSettingsAlertTitle = 2131558483;
			
			// aapt resource value: 0x7f0d0056
			public const int DevicesViewModelBluetoothPermissionDeniedAlertMessage = 2131558486;
			
			// aapt resource value: 0x7f0d0055
			public const int DevicesViewModelBluetoothPermissionDeniedAlertTitle = 2131558485;
			
			// aapt resource value: 0x7f0d0052
			public const int DevicesViewModelBluetoothScanningRequiresLocationPermissionAlertMessage = 2131558482;
			
			// aapt resource value: 0x7f0d0051
			public const int DevicesViewModelBluetoothScanningRequiresLocationPermissionAlertTitle = 2131558481;
			
			// aapt resource value: 0x7f0d004f
			public const int DevicesViewModelEmptyStateBluetoothPermissionNotGrantedMessage = 2131558479;
			
			// aapt resource value: 0x7f0d004e
			public const int DevicesViewModelEmptyStateNoDevicesMatchingFilterMessage = 2131558478;
			
			// aapt resource value: 0x7f0d004d
			public const int DevicesViewModelEmptyStateNoDevicesMessage = 2131558477;
			
			// aapt resource value: 0x7f0d004c
			public const int DevicesViewModelFilterButtonTitle = 2131558476;
			
			// aapt resource value: 0x7f0d004b
			public const int DevicesViewModelNavigationBarTitle = 2131558475;
			
			// aapt resource value: 0x7f0d0050
			public const int DevicesViewModelRequestBluetoothPermissionButtonTitle = 2131558480;
			
			// aapt resource value: 0x7f0d00e5
			public const int EditAddRangeValueListViewModelContinueButtonTitle = 2131558629;
			
			// aapt resource value: 0x7f0d00e6
			public const int EditAddRangeValueListViewModelContinueButtonTitleIOS = 2131558630;
			
			// aapt resource value: 0x7f0d00e4
			public const int EditAddRangeValueListViewModelTitle = 2131558628;
			
			// aapt resource value: 0x7f0d00e2
			public const int EditAddRangeValueViewModelDescription = 2131558626;
			
			// aapt resource value: 0x7f0d00e1
			public const int EditAddRangeValueViewModelTitle = 2131558625;
			
			// aapt resource value: 0x7f0d00e3
			public const int EditBooleanValueViewModelTitle = 2131558627;
			
			// aapt resource value: 0x7f0d00ea
			public const int EditDateTimeViewModelDateLabel = 2131558634;
			
			// aapt resource value: 0x7f0d00ee
			public const int EditDateTimeViewModelDateLabelIOS = 2131558638;
			
			// aapt resource value: 0x7f0d00ed
			public const int EditDateTimeViewModelMillisecondsLabel = 2131558637;
			
			// aapt resource value: 0x7f0d00f1
			public const int EditDateTimeViewModelMillisecondsLabelIOS = 2131558641;
			
			// aapt resource value: 0x7f0d00ec
			public const int EditDateTimeViewModelSecondsLabel = 2131558636;
			
			// aapt resource value: 0x7f0d00f0
			public const int EditDateTimeViewModelSecondsLabelIOS = 2131558640;
			
			// aapt resource value: 0x7f0d00f3
			public const int EditDateTimeViewModelThreeDigitsHint = 2131558643;
			
			// aapt resource value: 0x7f0d00eb
			public const int EditDateTimeViewModelTimeLabel = 2131558635;
			
			// aapt resource value: 0x7f0d00ef
			public const int EditDateTimeViewModelTimeLabelIOS = 2131558639;
			
			// aapt resource value: 0x7f0d00e9
			public const int EditDateTimeViewModelTitle = 2131558633;
			
			// aapt resource value: 0x7f0d00f2
			public const int EditDateTimeViewModelTwoDigitsHint = 2131558642;
			
			// aapt resource value: 0x7f0d00e7
			public const int EditHexValueViewModelTitle = 2131558631;
			
			// aapt resource value: 0x7f0d00e8
			public const int EditHexValueViewModelViewItemHexIndicator = 2131558632;
			
			// aapt resource value: 0x7f0d00e0
			public const int EditTextInputViewModelTitle = 2131558624;
			
			// aapt resource value: 0x7f0d00f7
			public const int EditTimeSpanViewModelDaysLabel = 2131558647;
			
			// aapt resource value: 0x7f0d00fd
			public const int EditTimeSpanViewModelDaysLabelIOS = 2131558653;
			
			// aapt resource value: 0x7f0d00f8
			public const int EditTimeSpanViewModelHoursLabel = 2131558648;
			
			// aapt resource value: 0x7f0d00fe
			public const int EditTimeSpanViewModelHoursLabelIOS = 2131558654;
			
			// aapt resource value: 0x7f0d00fb
			public const int EditTimeSpanViewModelMillisecondsLabel = 2131558651;
			
			// aapt resource value: 0x7f0d0101
			public const int EditTimeSpanViewModelMillisecondsLabelIOS = 2131558657;
			
			// aapt resource value: 0x7f0d00f9
			public const int EditTimeSpanViewModelMinutesLabel = 2131558649;
			
			// aapt resource value: 0x7f0d00ff
			public const int EditTimeSpanViewModelMinutesLabelIOS = 2131558655;
			
			// aapt resource value: 0x7f0d00f6
			public const int EditTimeSpanViewModelMonthsLabel = 2131558646;
			
			// aapt resource value: 0x7f0d00fa
			public const int EditTimeSpanViewModelSecondsLabel = 2131558650;
			
			// aapt resource value: 0x7f0d0100
			public const int EditTimeSpanViewModelSecondsLabelIOS = 2131558656;
			
			// aapt resource value: 0x7f0d0103
			public const int EditTimeSpanViewModelThreeDigitsHint = 2131558659;
			
			// aapt resource value: 0x7f0d0104
			public const int CommonUnexpectedException = 2131558660;
			
			// aapt resource value: 0x7f0d00f4
			public const int EditTimeSpanViewModelTitle = 2131558644;
			
			// aapt resource value: 0x7f0d0102
			public const int EditTimeSpanViewModelTwoDigitsHint = 2131558658;
			
			// aapt resource value: 0x7f0d00f5
			public const int EditTimeSpanViewModelYearsLabel = 2131558645;
			
			// aapt resource value: 0x7f0d00fc
			public const int EditTimeSpanViewModelYearsLabelIOS = 2131558652;
			
			// aapt resource value: 0x7f0d00dc
			public const int EditViewModelCancelButtonTitle = 2131558620;
			
			// aapt resource value: 0x7f0d00dd
			public const int EditViewModelCancelButtonTitleIOS = 2131558621;
			
			// aapt resource value: 0x7f0d00de
			public const int EditViewModelCloseButtonTitle = 2131558622;
			
			// aapt resource value: 0x7f0d00df
			public const int EditViewModelCloseButtonTitleIOS = 2131558623;
			
			// aapt resource value: 0x7f0d00da
			public const int EditViewModelOkButtonTitle = 2131558618;
			
			// aapt resource value: 0x7f0d00db
			public const int EditViewModelOkButtonTitleIOS = 2131558619;
			
			// aapt resource value: 0x7f0d00b3
			public const int EnterPasswordViewModelPasswordHint = 2131558579;
			
			// aapt resource value: 0x7f0d00b4
			public const int EnterPasswordViewModelPasswordNotCorrectAlertMessage = 2131558580;
			
			// aapt resource value: 0x7f0d00b2
			public const int EnterPasswordViewModelTitle = 2131558578;
			
			// aapt resource value: 0x7f0d005a
			public const int FilterViewModelTitle = 2131558490;
			
			// aapt resource value: 0x7f0d00d8
			public const int ImprintViewModelTitle = 2131558616;
			
			// aapt resource value: 0x7f0d00bc
			public const int LoadFromViewModelConfirmSelectedDeviceTemplateAlertDeclineButtonTitle = 2131558588;
			
			// aapt resource value: 0x7f0d00ba
			public const int LoadFromViewModelConfirmSelectedDeviceTemplateAlertMessage = 2131558586;
			
			// aapt resource value: 0x7f0d00bb
			public const int LoadFromViewModelConfirmSelectedDeviceTemplateAlertOkButtonTitle = 2131558587;
			
			// aapt resource value: 0x7f0d00b9
			public const int LoadFromViewModelConfirmSelectedDeviceTemplateAlertTitle = 2131558585;
			
			// aapt resource value: 0x7f0d00b6
			public const int LoadFromViewModelFilterButtonTitle = 2131558582;
			
			// aapt resource value: 0x7f0d00b8
			public const int LoadFromViewModelNoResultsFoundDueToFilterSettingsMessage = 2131558584;
			
			// aapt resource value: 0x7f0d00b7
			public const int LoadFromViewModelNoResultsFoundMessage = 2131558583;
			
			// aapt resource value: 0x7f0d00b5
			public const int LoadFromViewModelTitle = 2131558581;
			
			// aapt resource value: 0x7f0d009d
			public const int ManagePasswordsViewModelChangeMaintenancePasswordTitle = 2131558557;
			
			// aapt resource value: 0x7f0d009e
			public const int ManagePasswordsViewModelChangePasswordHintFormat = 2131558558;
			
			// aapt resource value: 0x7f0d009c
			public const int ManagePasswordsViewModelChangeSpecialistPasswordTitle = 2131558556;
			
			// aapt resource value: 0x7f0d009f
			public const int ManagePasswordsViewModelResetPasswordHint = 2131558559;
			
			// aapt resource value: 0x7f0d00a1
			public const int ManagePasswordsViewModelResetPasswordsPasswordAlertMessage = 2131558561;
			
			// aapt resource value: 0x7f0d00a0
			public const int ManagePasswordsViewModelResetPasswordsPasswordAlertTitle = 2131558560;
			
			// aapt resource value: 0x7f0d009b
			public const int ManagePasswordsViewModelResetPasswordsTitle = 2131558555;
			
			// aapt resource value: 0x7f0d009a
			public const int ManagePasswordsViewModelTitle = 2131558554;
			
			// aapt resource value: 0x7f0d00cf
			public const int MoreViewModelContactTitle = 2131558607;
			
			// aapt resource value: 0x7f0d00d2
			public const int MoreViewModelCopyrightTitle = 2131558610;
			
			// aapt resource value: 0x7f0d00d0
			public const int MoreViewModelImprintTitle = 2131558608;
			
			// aapt resource value: 0x7f0d00ce
			public const int MoreViewModelTabBarTitle = 2131558606;
			
			// aapt resource value: 0x7f0d00d1
			public const int MoreViewModelVersionTitle = 2131558609;
			
			// aapt resource value: 0x7f0d00bd
			public const int ProductTypesViewModelAddButtonTitle = 2131558589;
			
			// aapt resource value: 0x7f0d00bf
			public const int ProductTypesViewModelAddDescriptionTitle = 2131558591;
			
			// aapt resource value: 0x7f0d00c2
			public const int ProductTypesViewModelAddDeviceTemplateAlertConfirmButtonTitle = 2131558594;
			
			// aapt resource value: 0x7f0d00c3
			public const int ProductTypesViewModelAddDeviceTemplateAlertDeclineButtonTitle = 2131558595;
			
			// aapt resource value: 0x7f0d00c1
			public const int ProductTypesViewModelAddDeviceTemplateAlertMessage = 2131558593;
			
			// aapt resource value: 0x7f0d00c0
			public const int ProductTypesViewModelAddDeviceTemplateAlertTitle = 2131558592;
			
			// aapt resource value: 0x7f0d00be
			public const int ProductTypesViewModelBuyButtonTitle = 2131558590;
			
			// aapt resource value: 0x7f0d0047
			public const int ProductsViewModelAllProductsButtonSeeAll = 2131558471;
			
			// aapt resource value: 0x7f0d0048
			public const int ProductsViewModelAllProductsButtonTitle = 2131558472;
			
			// aapt resource value: 0x7f0d0046
			public const int ProductsViewModelAllProductsNavigationBarTitle = 2131558470;
			
			// aapt resource value: 0x7f0d0044
			public const int ProductsViewModelFilterButtonTitle = 2131558468;
			
			// aapt resource value: 0x7f0d0049
			public const int ProductsViewModelMyConfiguredProductsButtonTitle = 2131558473;
			
			// aapt resource value: 0x7f0d004a
			public const int ProductsViewModelMyConfiguredProductsEmptyMessage = 2131558474;
			
			// aapt resource value: 0x7f0d0045
			public const int ProductsViewModelNoResultsFoundMessage = 2131558469;
			
			// aapt resource value: 0x7f0d00ad
			public const int SetPasswordViewModelChangePasswordAuthenticationFailedAlertMessage = 2131558573;
			
			// aapt resource value: 0x7f0d00ac
			public const int SetPasswordViewModelChangePasswordAuthenticationFailedAlertTitle = 2131558572;
			
			// aapt resource value: 0x7f0d00af
			public const int SetPasswordViewModelChangePasswordNewPasswordEmptyAlertMessage = 2131558575;
			
			// aapt resource value: 0x7f0d00ae
			public const int SetPasswordViewModelChangePasswordNewPasswordEmptyAlertTitle = 2131558574;
			
			// aapt resource value: 0x7f0d00b1
			public const int SetPasswordViewModelChangePasswordNewPasswordsDontMatchAlertMessage = 2131558577;
			
			// aapt resource value: 0x7f0d00b0
			public const int SetPasswordViewModelChangePasswordNewPasswordsDontMatchAlertTitle = 2131558576;
			
			// aapt resource value: 0x7f0d00a8
			public const int SetPasswordViewModelChangePasswordPasswordOverlayTitle = 2131558568;
			
			// aapt resource value: 0x7f0d00ab
			public const int SetPasswordViewModelChangePasswordSuccessfulAlertButtonTitle = 2131558571;
			
			// aapt resource value: 0x7f0d00aa
			public const int SetPasswordViewModelChangePasswordSuccessfulAlertMessage = 2131558570;
			
			// aapt resource value: 0x7f0d00a9
			public const int SetPasswordViewModelChangePasswordSuccessfulAlertTitle = 2131558569;
			
			// aapt resource value: 0x7f0d00a7
			public const int SetPasswordViewModelConfirmPasswordHint = 2131558567;
			
			// aapt resource value: 0x7f0d00a4
			public const int SetPasswordViewModelDescription = 2131558564;
			
			// aapt resource value: 0x7f0d00a5
			public const int SetPasswordViewModelPasswordForAuthenticationHint = 2131558565;
			
			// aapt resource value: 0x7f0d00a6
			public const int SetPasswordViewModelPasswordHint = 2131558566;
			
			// aapt resource value: 0x7f0d00a2
			public const int SetPasswordViewModelTitle = 2131558562;
			
			// aapt resource value: 0x7f0d00a3
			public const int SetPasswordViewViewModelSaveBarButtonText = 2131558563;
			
			// aapt resource value: 0x7f0d00d9
			public const int SharingServiceMailComposerTitleDroid = 2131558617;
			
			// aapt resource value: 0x7f0d0059
			public const int ShopViewModelBuyProductsButtonTitle = 2131558489;
			
			// aapt resource value: 0x7f0d0058
			public const int ShopViewModelNavigationBarTitle = 2131558488;
			
			// aapt resource value: 0x7f0d0057
			public const int SpecificationViewModelFindSpecificationButtonTitle = 2131558487;
			
			// aapt resource value: 0x7f0d0043
			public const int UnknownErrorCodeExceptionMessageFormat = 2131558467;
			
			// aapt resource value: 0x7f0d0042
			public const int UnknownErrorCodeExceptionTitle = 2131558466;
			
			// aapt resource value: 0x7f0d0000
			public const int abc_action_bar_home_description = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int abc_action_bar_up_description = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int abc_action_menu_overflow_description = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int abc_action_mode_done = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int abc_activity_chooser_view_see_all = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int abc_activitychooserview_choose_application = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int abc_capital_off = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int abc_capital_on = 2131558407;
			
			// aapt resource value: 0x7f0d001c
			public const int abc_font_family_body_1_material = 2131558428;
			
			// aapt resource value: 0x7f0d001d
			public const int abc_font_family_body_2_material = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int abc_font_family_button_material = 2131558430;
			
			// aapt resource value: 0x7f0d001f
			public const int abc_font_family_caption_material = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int abc_font_family_display_1_material = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int abc_font_family_display_2_material = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int abc_font_family_display_3_material = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int abc_font_family_display_4_material = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int abc_font_family_headline_material = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int abc_font_family_menu_material = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int abc_font_family_subhead_material = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int abc_font_family_title_material = 2131558439;
			
			// aapt resource value: 0x7f0d0008
			public const int abc_menu_alt_shortcut_label = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int abc_menu_ctrl_shortcut_label = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int abc_menu_delete_shortcut_label = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int abc_menu_enter_shortcut_label = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int abc_menu_function_shortcut_label = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int abc_menu_meta_shortcut_label = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int abc_menu_shift_shortcut_label = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int abc_menu_space_shortcut_label = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int abc_menu_sym_shortcut_label = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int abc_prepend_shortcut_label = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int abc_search_hint = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int abc_searchview_description_clear = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int abc_searchview_description_query = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int abc_searchview_description_search = 2131558421;
			
			// aapt resource value: 0x7f0d0016
			public const int abc_searchview_description_submit = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int abc_searchview_description_voice = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int abc_shareactionprovider_share_with = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int abc_shareactionprovider_share_with_application = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int abc_toolbar_collapse_description = 2131558426;
			
			// aapt resource value: 0x7f0d0037
			public const int app_name = 2131558455;
			
			// aapt resource value: 0x7f0d0028
			public const int appbar_scrolling_view_behavior = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int bottom_sheet_behavior = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int character_counter_content_description = 2131558442;
			
			// aapt resource value: 0x7f0d002b
			public const int character_counter_pattern = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int fab_transformation_scrim_behavior = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int fab_transformation_sheet_behavior = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int hide_bottom_view_on_scroll_behavior = 2131558446;
			
			// aapt resource value: 0x7f0d0036
			public const int library_name = 2131558454;
			
			// aapt resource value: 0x7f0d002f
			public const int mtrl_chip_close_icon_content_description = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int password_toggle_content_description = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int path_password_eye = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int path_password_eye_mask_strike_through = 2131558450;
			
			// aapt resource value: 0x7f0d0033
			public const int path_password_eye_mask_visible = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int path_password_strike_through = 2131558452;
			
			// aapt resource value: 0x7f0d001b
			public const int search_menu_title = 2131558427;
			
			// aapt resource value: 0x7f0d0035
			public const int status_bar_notification_info_overflow = 2131558453;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
