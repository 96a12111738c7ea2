using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
    /**
     * Fennobex view model that extends an number of important
     * views models to avoid a lot of code duplication. All Fennobex
     * views inherit form this core class and can be layouted
     * to display information regarding smart devices and filters.
     */ 
    public abstract class FennobexViewModel : NMViewModel
    {
        private readonly IMvxMessenger _messenger;

        protected readonly INMDeviceInfoService _deviceInfoService;
        private MvxSubscriptionToken _filterSettingsUpdatedMessageToken;
        private MvxSubscriptionToken _deviceTemplatesDataUpdatedMessageToken;

        protected FennobexViewModel(IMvxMessenger messenger, INMDeviceInfoService deviceInfoService)
        {
            _messenger = messenger;
            _deviceInfoService = deviceInfoService;
        }

        /// <summary>
        /// The filter-settings subscription lasts from Start until Close, so it keeps receiving
        /// updates while the view is hidden. The token check stops a second subscription if Start
        /// runs again.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (_filterSettingsUpdatedMessageToken == null)
            {
                _filterSettingsUpdatedMessageToken = _messenger.Subscribe<FilterSettingsUpdatedMessage>(
                    OnFilterSettingsUpdatedMessage);
            }
        }

        /// <summary>
        /// Template updates arrive only while the view is visible. Subscribing here and
        /// unsubscribing on disappear keeps the two balanced.
        /// </summary>
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            if (_deviceTemplatesDataUpdatedMessageToken == null)
            {
                _deviceTemplatesDataUpdatedMessageToken = _messenger.Subscribe<DeviceTemplatesDataUpdatedMessage>(
                    OnDeviceTemplatesDataUpdatedMessage);
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            if (_deviceTemplatesDataUpdatedMessageToken != null)
            {
                _messenger.Unsubscribe<DeviceTemplatesDataUpdatedMessage>(_deviceTemplatesDataUpdatedMessageToken);
                // Clearing the token lets the next appearance subscribe again.
                _deviceTemplatesDataUpdatedMessageToken = null;
            }
        }

        /**
         * Closes this view model when the view displaying this 
         * view model disappears. This is called by the view. There
         * is no better and more generic way to achive this.
         * 
         */ 
        public void Close(IMvxViewModel viewModel)
        {
            base.Close(this);
            // This ends the filter-settings subscription made in Start.
            if (_filterSettingsUpdatedMessageToken != null)
            {
                _messenger.Unsubscribe<FilterSettingsUpdatedMessage>(_filterSettingsUpdatedMessageToken);
                _filterSettingsUpdatedMessageToken = null;
            }
        }

        /**
         * Override this message to do something 
         */ 
        protected virtual void OnFilterSettingsUpdatedMessage(FilterSettingsUpdatedMessage message)
        {
            
        }

        protected virtual void OnDeviceTemplatesDataUpdatedMessage(DeviceTemplatesDataUpdatedMessage message)
        {
            
        }

        /**
         * On iPhone this will close the current Viewmodel and 
         * show the new one. On Android this will show the new 
         * ViewModel replarcing the current one.
         */ 
        protected void ShowViewModelReplacingCurrentViewModel<TViewModel>(EditAddRangeValueViewModel.Input input)
            where TViewModel : MvxViewModel
        {
            // On Android the current view model is closed first, which also ends its
            // filter-settings subscription.
            if (Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Android)
            {
                Close(this);
                ShowViewModel<TViewModel>(input);
            }
            else
            {
                // replace hint remove the original wurde and show new one
                ShowViewModel<TViewModel>(input, NMPresentationHints.
                    CreateReplaceCurrentViewModelPresentationHint());
            }
        }
        /**
         * The android app and the ios app might use different translations.
         * This method will either return the translation for ios or 
         * android. The translatora purpose in life must be to create
         * a translation for all keys for both platforms.
         */
        protected string GetPlatformDependentString(string baseKey)
        {
            // Android uses baseKey as it is. Every other platform looks up baseKey with "IOS"
            // appended, so "Title" becomes "TitleIOS", and each key needs both variants.
            if (_deviceInfoService.Platform == NMPlatform.Android)
            {
                return NMResources.GetString(baseKey);
            }
            return NMResources.GetString($"{baseKey}IOS");
        }
    }
}
