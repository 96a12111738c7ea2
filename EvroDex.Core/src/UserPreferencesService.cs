/*
 * Wraps a key-value preference store for two settings: a list of filtered category names and a
 * flag for whether Bluetooth permission was initially requested. Writing the category list also
 * publishes a FilterSettingsUpdatedMessage on the messenger.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core.UserPreferences;

namespace EvroDex.Core
{
    public class UserPreferencesService : IUserPreferencesService
    {
        readonly INMUserPreferencesService _nmUserPreferencesService;
        readonly IMvxMessenger _messenger;

        public UserPreferencesService(INMUserPreferencesService nmUserPreferencesService, IMvxMessenger messenger)
        {
            _nmUserPreferencesService = nmUserPreferencesService;
            _messenger = messenger;
        }

        public IList<string> FilteredCategories
        {
            // A new empty list is passed as the fallback on every read, so callers never share one
            // default instance.
            get { return _nmUserPreferencesService.GetList(FilteredCategoriesKey, new List<string>()); }
            set
            {
                _nmUserPreferencesService.PutList(FilteredCategoriesKey, value);

                // Publishing comes after the write, so a subscriber that reads FilteredCategories
                // in response sees the new list.
                _messenger.Publish(new FilterSettingsUpdatedMessage(this));
            }
        }

        public bool HasInitiallyRequestedBluetoothPermission
        {
            // Reads false until a value has been stored under the key.
            get { return _nmUserPreferencesService.GetBool(HasInitiallyRequestedBluetoothPermissionKey, false); }
            set { _nmUserPreferencesService.PutBool(HasInitiallyRequestedBluetoothPermissionKey, value); }
        }

        private const string FilteredCategoriesKey = "FilteredCategoriesKey";
        private const string HasInitiallyRequestedBluetoothPermissionKey = "HasInitiallyRequestedBluetoothPermissionKey";
    }
}
