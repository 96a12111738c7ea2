/*
 * Edits a boolean value by offering one choice per boolean rule, plus one item for each of true
 * and false that no rule covers. Init runs BaseInit, builds the item list and then selects the
 * item that matches the current or default value. Selection from either command or from preloading
 * goes through SelectItem, which clears every item's flag, sets the chosen one and mirrors its
 * position in SelectedItemIndex. SaveValue writes the value of the item at that index.
 */
using System;
using QuasaDex.Iodd.Core;
using QuasaDex.Iodd.Csdd;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Iodd;

namespace EvroDex.Core
{
    public class EditBooleanValueViewModel : AbstractDeviceEditByViewModel
    {
        public EditBooleanValueViewModel(IDeviceManagementSessionService deviceManagementSessionService,
                                         INMAlertService alertService,
                                         IExceptionReportingService exceptionReportingService,
                                         IMvxMessenger messenger,
                                         INMDeviceInfoService deviceInfoService,
                                         INMValueReferenceService valueReferenceService,
                                         INMTextResolvingService textResolvingService,
                                         IDataContainerService dataContainerService,
                                         INMCsddVariableValueDefinitionQueryService variableQueryService,
                                         IEditorBuilderService editorBuilderService,
                                         ICtxDeviceLoaderService deviceLoaderService,
                                         INMMasterCacheService masterCacheService,
                                         INMCsddDisplayFormatService displayFormatService)
            : base(deviceManagementSessionService,
                   alertService,
                   exceptionReportingService,
                   messenger,
                   deviceInfoService,
                   valueReferenceService,
                   dataContainerService,
                   variableQueryService,
                   editorBuilderService,
                   deviceLoaderService,
                   masterCacheService,
                   textResolvingService,
                   displayFormatService)
        {
        }

        /// <summary>
        /// The item list has to be built before PreloadValue runs, because PreloadValue reads
        /// Items[0].
        /// </summary>
        public void Init(AbstractDeviceEditByViewModel.InputBase input)
        {
            BaseInit(input);
            CreateEditBooleanValueViewItemList();
            PreloadValue();
        }

        /// <summary>
        /// Uses the current value, then the default value, then false. Index 0 is chosen if the
        /// value equals the first item's value, and index 1 otherwise. For example, with items
        /// [true, false] and a value of false, index 1 is selected.
        /// </summary>
        private void PreloadValue()
        {
            var value = _editorModel.Value;
            var enabledValue = false;
            if (value == null)
            {
                if (_editorModel.DefaultValue != null)
                {
                    enabledValue = Convert.ToBoolean(_editorModel.DefaultValue);
                }
            }
            else
            {
                enabledValue = Convert.ToBoolean(value);
            }
            int index;
            if(enabledValue == Items[0].Value)
            {
                index = 0;
            }
            else
            {
                index = 1;
            }
            SelectItemAtIndex(index);
        }

        private IList<EditBooleanValueViewItem> _items;

        /// <summary>
        /// Setting the items also rebuilds ValuesStrings from the item titles in the same order, so
        /// a position in one list refers to the same choice in the other.
        /// </summary>
        public IList<EditBooleanValueViewItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
                if (Items != null)
                {
                    ValuesStrings = Items.Select(item => item.Title).ToArray();
                }
                else
                {
                    ValuesStrings = null;
                }
            }
        }

        private string[] _valuesStrings;

        public string[] ValuesStrings
        {
            get
            {
                return _valuesStrings;
            }
            set
            {
                _valuesStrings = value;
                RaisePropertyChanged("ValuesStrings");
            }
        }

        private int _selectedItemIndex;
        public int SelectedItemIndex
        {
            get
            {
                return _selectedItemIndex;
            }
            set
            {
                _selectedItemIndex = value;
                RaisePropertyChanged("SelectedItemIndex");
            }
        }

        /// <summary>
        /// Always true, because Init always selects an item before the user can press OK.
        /// </summary>
        public override bool CanSaveValue
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Takes a position in Items or ValuesStrings, as the view reports it, and routes it
        /// through the same SelectItem path as ItemSelectedCommand.
        /// </summary>
        public IMvxCommand ItemIndexSelectedCommand
        {
            get
            {
                return new MvxCommand<int>(
                    (index) =>
                    {
                        var viewItem = GetViewItemForItemIndex(index);
                        SelectItem(viewItem);
                    });
            }
        }

        public IMvxCommand ItemSelectedCommand
        {
            get
            {
                return new MvxCommand<EditBooleanValueViewItem>(
                    (viewItem) =>
                    {
                        SelectItem(viewItem);
                    });
            }
        }

        /// <summary>
        /// Rule items come first, in rule order. Each is titled from its rule's text id, or from
        /// the formatted value when that text resolves to empty, and each covered value is removed
        /// from the pending true/false set. Any leftover value is appended with its formatted value
        /// as title. For example, a single rule for false named Off yields [Off (false), formatted
        /// true].
        /// </summary>
        private void CreateEditBooleanValueViewItemList()
        {
            var itemList = new List<EditBooleanValueViewItem>();
            var unusedValues = new List<bool>() { true, false };
            var variableEditorConfigOptions = _editorModel.ConfigOptions as NumericalVariableEditorConfigOptions;
            foreach (var rule in variableEditorConfigOptions.Rules)
            {
                if (rule is BooleanRule)
                {
                    var ruleValue = rule as BooleanRule;
                    var title = _textResolvingService.GetTextForId(_device, ruleValue.Name.textId);
                    if (string.IsNullOrEmpty(title))
                    {
                        title = GetValueDisplayString(ruleValue.value);
                    }
                    itemList.Add(new EditBooleanValueViewItem(title, ruleValue.value, false));
                    unusedValues.Remove(ruleValue.value);
                }
            }
            foreach (var unusedValue in unusedValues)
            {
                itemList.Add(new EditBooleanValueViewItem(GetValueDisplayString(unusedValue), unusedValue, false));
            }
            Items = itemList;
        }

        /// <summary>
        /// Returns null for an index at or above Items.Count.
        /// </summary>
        private EditBooleanValueViewItem GetViewItemForItemIndex(int index)
        {
            if (index < Items.Count)
            {
                return Items[index];
            }
            return null;
        }

        private void SelectItemAtIndex(int index)
        {
            var selectedViewItem = GetViewItemForItemIndex(index);
            SelectItem(selectedViewItem);
        }

        /// <summary>
        /// Clears every flag before setting the chosen item, and derives SelectedItemIndex from the
        /// item's position in Items.
        /// </summary>
        private void SelectItem(EditBooleanValueViewItem item)
        {
            DeselectAllItems();
            item.IsSelected = true;
            SelectedItemIndex = Items.IndexOf(item);
        }

        private void DeselectAllItems()
        {
            foreach (var viewItem in Items)
            {
                viewItem.IsSelected = false;
            }
        }

        /// <summary>
        /// Reads the item at SelectedItemIndex rather than the IsSelected flags. SelectItem keeps
        /// the two in step.
        /// </summary>
        protected override void SaveValue()
        {
            var selectedEnumValueViewItem = Items[SelectedItemIndex];
            UpdateValue(selectedEnumValueViewItem.Value);
        }
    }
}
