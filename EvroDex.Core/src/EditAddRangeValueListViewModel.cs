/*
 * Lets the user pick a device variable's value from a list built from its configured rules, where
 * each rule is either a single named value or a span of values. Init must run first: BaseInit
 * loads the editor model, the rules become view items plus a parallel array of display strings,
 * and the stored or default value preselects the matching entry. Selecting an item changes the OK
 * button title. On OK, a single value is saved directly, while a span opens the range editor with
 * its bounds in place of this screen. SelectedItemIndex is the state that selection, OK handling
 * and SaveValue all share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;

namespace EvroDex.Core
{
	public class EditAddRangeValueListViewModel: AbstractDeviceEditByViewModel
	{
        private IList<ViewItem> _rangeValuesList;
        /// <summary>
        /// Parallel to _rangeValuesList: entry i holds the display text of item i. It is filled
        /// once in Init and is not rebuilt when RangeValuesList is replaced later.
        /// </summary>
        private string[] _rangeValuesStrings;

        /// <summary>
        /// Position in RangeValuesList of the selected entry; SelectItem sets it to -1 when the
        /// item is null or not in the list.
        /// </summary>
        private int _selectedItemIndex;

        public EditAddRangeValueListViewModel(IDeviceManagementSessionService deviceManagementSessionService, QuasaDex.Misc.Core.Alerts.INMAlertService alertService, IExceptionReportingService exceptionReportingService, MvvmCross.Plugins.Messenger.IMvxMessenger messenger, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService, QuasaDex.Iodd.Core.INMValueReferenceService valueReferenceService, QuasaDex.Iodd.Core.INMTextResolvingService textResolvingService, IDataContainerService dataContainerService, QuasaDex.Iodd.Csdd.INMCsddVariableValueDefinitionQueryService variableQueryService, IEditorBuilderService editorBuilderService, ICtxDeviceLoaderService deviceLoaderService, QuasaDex.Iodd.Core.INMMasterCacheService masterCacheService, QuasaDex.Iodd.Core.INMCsddDisplayFormatService displayFormatService) : base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService, valueReferenceService, dataContainerService, variableQueryService, editorBuilderService, deviceLoaderService, masterCacheService, textResolvingService, displayFormatService)
		{
		}

        /// <summary>
        /// The order matters: the list must exist before its strings are built from it, and before
        /// SetSelectedIndex searches it and marks an entry.
        /// </summary>
        public void Init(InputBase input)
        {
            BaseInit(input);

            CreateRangeValueList();
            CreateRangeValuesStrings();

            SetSelectedIndex();
        }

		#region Public properties

        public IList<ViewItem> RangeValuesList
        {
            get { return _rangeValuesList;}
            set
            {
                _rangeValuesList = value;
                RaisePropertyChanged(() => RangeValuesList);
            }
        }

        public string[] RangeValuesStrings
        {
            get { return _rangeValuesStrings;}
        }

        public int SelectedItemIndex
        {
            get { return _selectedItemIndex; }
            set
            {
                _selectedItemIndex = value;
                RaisePropertyChanged(() => SelectedItemIndex);
            }
        }

        #endregion

        #region AbstractDeviceEditByViewModel

        /// <summary>
        /// Saving is never blocked here; what OK actually does depends on which kind of item is
        /// selected.
        /// </summary>
        public override bool CanSaveValue
        {
            get {
                return true;
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new command that maps a position, such as one reported by a picker,
        /// to its item and passes it on to ItemSelectedCommand. An out-of-range position selects
        /// null, which leaves every item deselected and the index at -1.
        /// </summary>
        public IMvxCommand ItemIndexSelectedCommand
        {
            get
            {
                return new MvxCommand<int>(itemIndex =>
                    {
                        var item = GetViewItemForItemIndex(itemIndex);
                        ItemSelectedCommand.Execute(item);
                    });
            }
        }

        public IMvxCommand ItemSelectedCommand
        {
            get
            {
                // The OK title follows the kind of item: a single value gets the regular OK text
                // because it is saved at once, and a span gets the continue text because another
                // screen follows. Any other item, including null, leaves the title as it was.
                return new MvxCommand<ViewItem>(item =>
                    {
                        SelectItem(item);
                        if (item is AddRangeValueListViewModelSingleValueViewItem)
                        {
                            OkButtonTitle = GetPlatformDependentString("EditViewModelOkButtonTitle");
                        }
                        else if (item is AddRangeValueListViewModelValueRangeViewItem)
                        {
                            OkButtonTitle = GetPlatformDependentString("EditAddRangeValueListViewModelContinueButtonTitle");
                        }
                    });
            }
        }

        #endregion

        #region Private methods

		/// <summary>
		/// Falls back from the read value to the default value, and selects the first entry when
		/// neither exists. Integer and unsigned values pass through 64-bit conversion and are then
		/// held as float so they compare with the float fields of the view items; for example, a
		/// stored 7 against a list of [single 5, span 5 to 10] selects index 1.
		/// </summary>
		private void SetSelectedIndex()
		{
            object readValue = _editorModel.Value;
            float value = 0;
            if (readValue == null && _editorModel.DefaultValue != null)
            {
                readValue = _editorModel.DefaultValue;
            }
            int selectedIndex;
            if (readValue == null)
            {
                selectedIndex = 0;
            }
            else
            {
                if (_editorModel.ConfigOptions.Datatype == Datatype.Integer)
                {
                    value = Convert.ToInt64(readValue);
                }
                else if (_editorModel.ConfigOptions.Datatype == Datatype.UInteger)
                {
                    value = Convert.ToUInt64(readValue);
                }
                else
                {
                    value = Convert.ToSingle(readValue);
                }
                selectedIndex = GetSelectedIndexBasedOnValue(value);
            }
            var itemForSelectedIndex = GetViewItemForItemIndex(selectedIndex);
            SelectItem(itemForSelectedIndex);
        }

        /// <summary>
        /// The rules come from the numerical config options, and their order becomes the order of
        /// the list and of the display strings.
        /// </summary>
        private void CreateRangeValueList()
        {
            var config = _editorModel.ConfigOptions as NumericalVariableEditorConfigOptions;
			RangeValuesList = GetRangeValue(config.Rules);
        }

        /// <summary>
        /// The array has the list's length; an item of any other type leaves its slot null.
        /// </summary>
        private void CreateRangeValuesStrings()
        {
            _rangeValuesStrings = new string[_rangeValuesList.Count];
			
            for (var i = 0; i < _rangeValuesList.Count; i++)
            {
                var item = _rangeValuesList[i];
                if (item is AddRangeValueListViewModelSingleValueViewItem)
                {
                    _rangeValuesStrings[i] = (item as AddRangeValueListViewModelSingleValueViewItem).DisplayString;
                }
                else if (item is AddRangeValueListViewModelValueRangeViewItem)
                {
                    _rangeValuesStrings[i] = (item as AddRangeValueListViewModelValueRangeViewItem).DisplayString;
                }
            }
        }

        /// <summary>
        /// Returns null for an index past the end or below zero.
        /// </summary>
        private ViewItem GetViewItemForItemIndex(int index)
        {
            if (index >= 0 && index < RangeValuesList.Count)
            {
                return RangeValuesList[index];
            }
            return null;
        }

        /// <summary>
        /// Selection is exclusive: every item is cleared first, then the given one is marked. The
        /// index is then recomputed from the list so it stays in step with the flags.
        /// </summary>
        private void SelectItem(ViewItem item)
        {
            DeselectAllItems();
            if (item is ISelectableViewItem)
            {
                (item as ISelectableViewItem).IsSelected = true;
            }
            SelectedItemIndex = RangeValuesList.IndexOf(item);
        }

        private void DeselectAllItems()
        {
            foreach (var viewItem in RangeValuesList)
            {
                if (viewItem is ISelectableViewItem)
                {
                    (viewItem as ISelectableViewItem).IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Only the type of the selected item decides what happens. A single value goes through the
        /// base OK handling. A span passes the device id, value reference, display format, access
        /// rights and its two bounds to EditAddRangeValueViewModel, which replaces this screen
        /// instead of saving here. With no matching selection nothing happens.
        /// </summary>
        protected override void OkCommandClicked()
        {
            var item = GetViewItemForItemIndex(SelectedItemIndex);
            if (item is AddRangeValueListViewModelSingleValueViewItem)
            {
                //single value should be saved
                base.OkCommandClicked();
            }
            else if (item is AddRangeValueListViewModelValueRangeViewItem)
            {
                //go to the Range Value view model with these input values
                var selectedItem = item as AddRangeValueListViewModelValueRangeViewItem;
                var input = new EditAddRangeValueViewModel.Input(_deviceId, _editorModel.ValueReference, _displayFormat, _accessRights, selectedItem.LowestRangeValueFloat, selectedItem.HighestRangeValueFloat);
                this.ShowViewModelReplacingCurrentViewModel<EditAddRangeValueViewModel>(input);
            }
        }

        /// <summary>
        /// Converts the selected single value back to the variable's datatype before updating: an
        /// Integer variable receives a 64-bit signed value, an UInteger variable a 64-bit unsigned
        /// one, and any other datatype the float itself. Convert rounds the float to the nearest
        /// whole number, so 3.0 becomes 3.
        /// </summary>
        protected override void SaveValue()
        {
            var valueToSave = ((_rangeValuesList[SelectedItemIndex] as AddRangeValueListViewModelSingleValueViewItem).Range);
            if (_editorModel.ConfigOptions.Datatype == Datatype.Integer)
            {
                UpdateValue(Convert.ToInt64(valueToSave));
            }
            else if (_editorModel.ConfigOptions.Datatype == Datatype.UInteger)
            {
                UpdateValue(Convert.ToUInt64(valueToSave));
            }
            else
            {
                UpdateValue(valueToSave);
            }
        }

		/// <summary>
		/// Searches linearly in list order, so the first match wins when entries overlap. A single
		/// value needs exact float equality, and a span matches inclusively at both ends. For
		/// example, value 10 against [single 5, span 0 to 10] returns 1, and a value matching
		/// nothing selects index 0.
		/// </summary>
		private int GetSelectedIndexBasedOnValue(float value)
		{
			foreach (var viewItem in RangeValuesList)
			{
                if (viewItem is AddRangeValueListViewModelSingleValueViewItem)
				{
                    var item = viewItem as AddRangeValueListViewModelSingleValueViewItem;
					if (value == item.Range)
					{
                        return RangeValuesList.IndexOf(viewItem);
					}
				}
                else
                {
                    var item = viewItem as AddRangeValueListViewModelValueRangeViewItem;
					if (value >= item.LowestRangeValueFloat && value <= item.HighestRangeValueFloat)
					{
                        return RangeValuesList.IndexOf(viewItem);
					}
                }
			}
			return 0;
		}

        /// <summary>
        /// Dispatches on datatype; anything other than Integer or UInteger is built from float
        /// rules.
        /// </summary>
        private IList<ViewItem> GetRangeValue(IList<IAbstractValueT> rules)
        {
            if (_editorModel.ConfigOptions.Datatype == Datatype.Integer)
            {
                return GetRangeValueListInteger(rules);
            }
            else if (_editorModel.ConfigOptions.Datatype == Datatype.UInteger)
            {
                return GetRangeValueListUInteger(rules);
            }
			return GetRangeValueListFloat(rules);
        }

        #region INMCsddAttributeConfigOptions

        /// <summary>
        /// Only float single-value rules and float span rules become items, and any other rule
        /// object is skipped. Text is the resolved rule name, so DisplayString falls back to the
        /// number whenever that resolves to null.
        /// </summary>
        private IList<ViewItem> GetRangeValueListFloat(IList<IAbstractValueT> rules)
        {
            var list = new List<ViewItem>();
            foreach (var values in rules)
            {
                if (values is IFloat32ValueT)
                {
                    var item = values as IFloat32ValueT;
                    list.Add(new AddRangeValueListViewModelSingleValueViewItem(){
                       Range = item.value,
                       Text = ResolveText(item.Name)
                    });
                }
                else if (values is IFloat32ValueRangeT)
                {
                    var item = values as IFloat32ValueRangeT;
                    list.Add(new AddRangeValueListViewModelValueRangeViewItem{
                        LowestRangeValueFloat = item.lowerValue,
                        HighestRangeValueFloat = item.upperValue,
                        Text = ResolveText(item.Name)
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Follows the same pattern as the float variant for unsigned integer rules; the values are
        /// stored in the float fields of the view items.
        /// </summary>
        private IList<ViewItem> GetRangeValueListUInteger(IList<IAbstractValueT> rules)
        {
            var list = new List<ViewItem>();
            foreach (var values in rules)
            {
                if (values is IUIntegerValueT)
                {
                    var item = values as IUIntegerValueT;
                    list.Add(new AddRangeValueListViewModelSingleValueViewItem(){
                        Range = item.value,
                        Text = ResolveText(item.Name)
                    });
                }
                else if (values is IUIntegerValueRangeT)
                {
                    var item = values as IUIntegerValueRangeT;
                    list.Add(new AddRangeValueListViewModelValueRangeViewItem{
                        LowestRangeValueFloat = item.lowerValue,
                        HighestRangeValueFloat = item.upperValue,
                        Text = ResolveText(item.Name)
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Follows the same pattern for signed integer rules; the values are widened into the float
        /// fields of the view items.
        /// </summary>
        private IList<ViewItem> GetRangeValueListInteger(IList<IAbstractValueT> rules)
        {
            var list = new List<ViewItem>();
            foreach (var values in rules)
            {
                if (values is IIntegerValueT)
                {
                    var item = values as IIntegerValueT;
                    list.Add(new AddRangeValueListViewModelSingleValueViewItem(){
                        Range = item.value,
                        Text = ResolveText(item.Name)
                    });
                }
                else if (values is IIntegerValueRangeT)
                {
                    var item = values as IIntegerValueRangeT;
                    list.Add(new AddRangeValueListViewModelValueRangeViewItem{
                        LowestRangeValueFloat = item.lowerValue,
                        HighestRangeValueFloat = item.upperValue,
                        Text = ResolveText(item.Name)
                    });
                }
            }
            return list;
        }

        #endregion

        #endregion
	}
}
