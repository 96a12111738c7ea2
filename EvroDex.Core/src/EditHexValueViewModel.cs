/*
 * Edits a fixed-length byte value as one two-character hex field per byte, with the count taken
 * from ByteLength in the config options. Init must run BaseInit first so the editor model exists,
 * then builds one view item per byte from the stored value, a default of matching length, or
 * blanks. In editable mode every item reports its changes so CanSaveValue is re-evaluated, and
 * finishing an edit moves focus to the next field. Saving turns blank fields into "00" and
 * left-pads single digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
	public class EditHexValueViewModel: AbstractDeviceEditByViewModel
	{
        /// <summary>
        /// The number of bytes, and so of view items; it is set in Init before the list is built.
        /// </summary>
        private int _count;
        private IList<HexValueViewModelViewItem> _viewItems;
        private HexValueViewModelViewItem _focusedViewItem;

        public EditHexValueViewModel(IDeviceManagementSessionService deviceManagementSessionService, QuasaDex.Misc.Core.Alerts.INMAlertService alertService, IExceptionReportingService exceptionReportingService, MvvmCross.Plugins.Messenger.IMvxMessenger messenger, QuasaDex.Misc.Core.Device.INMDeviceInfoService deviceInfoService, QuasaDex.Iodd.Core.INMValueReferenceService valueReferenceService, QuasaDex.Iodd.Core.INMTextResolvingService textResolvingService, IDataContainerService dataContainerService, QuasaDex.Iodd.Csdd.INMCsddVariableValueDefinitionQueryService variableQueryService, IEditorBuilderService editorBuilderService, ICtxDeviceLoaderService deviceLoaderService, QuasaDex.Iodd.Core.INMMasterCacheService masterCacheService, QuasaDex.Iodd.Core.INMCsddDisplayFormatService displayFormatService) : base(deviceManagementSessionService, alertService, exceptionReportingService, messenger, deviceInfoService, valueReferenceService, dataContainerService, variableQueryService, editorBuilderService, deviceLoaderService, masterCacheService, textResolvingService, displayFormatService)
		{
		}

        public void Init(InputBase input)
        {
            BaseInit(input);

            _count = _editorModel.ConfigOptions.ByteLength;

            CreateHexViewItemsList();
        }

        public IList<HexValueViewModelViewItem> ViewItems
        {
            get {return _viewItems;}
            set
            {
                _viewItems = value;
                RaisePropertyChanged(() => ViewItems);
            }
        }

        public HexValueViewModelViewItem FocusedViewItem
        {
            get { return _focusedViewItem; }
            set
            {
                _focusedViewItem = value;
                RaisePropertyChanged(() => FocusedViewItem);
            }
        }

        #region AbstractDeviceEditByViewModel

        public override bool CanSaveValue
        {
            get {
                return AreAllEnteredHexValuesCorrectInput();
            }
        }

        #endregion

		private void CreateHexViewItemsList()
        {
            object readValue = _editorModel.Value;
            // The precedence is blanks, then the default list if its length equals the byte count,
            // then a non-null stored value, which replaces either of them.
            var hexValues = Enumerable.Repeat<string>("", _count).ToList();
            if (_editorModel.DefaultValue != null) {
                var list = _editorModel.DefaultValue as List<string>;
                if(list != null && list.Count == _count)
                {
                hexValues = list;
                }
            }
            if (readValue != null)
            {
                hexValues = readValue as List<string>;
            }

			var viewItems = new List<HexValueViewModelViewItem>();
			// Indexer is 1-based for display, so hexValues is read at i - 1.
			for (var i = 1; i <= _count; i++)
			{
                HexValueViewModelViewItem viewItem = new HexValueViewModelViewItem(IsReadOnly)
                {
                    Indexer = i,
                    HexValue = hexValues[i - 1],
                };

                // Read-only items get no change handler and no focus commands.
                if (!IsReadOnly)
                {
                    viewItem.ValueChanged += OnViewItemValueChanged;

                    // Each closure captures its own viewItem, since the variable is declared
                    // inside the loop.
                    viewItem.ValueTextFieldDidBeginEditingCommand = new MvxCommand(() =>
                    {
                        FocusedViewItem = viewItem;
                    });

                    // Ending an edit passes first-responder to the next field: leaving field 3 of
                    // 4 flags field 4, while leaving the last field clears its own flag.
                    viewItem.ValueTextFieldDidEndEditingCommand = new MvxCommand(() =>
                    {
                        var viewItemIndexer = viewItem.Indexer - 1;
                        var canFocusOnNextViewItem = viewItemIndexer < ViewItems.Count - 1;
                        if (canFocusOnNextViewItem)
                        {
                            ViewItems[viewItemIndexer + 1].TextFieldShouldBecomeFirstResponder = true;
                        }
                        else
                        {
                            viewItem.TextFieldShouldBecomeFirstResponder = false;
                        }
                    });
                }

                viewItems.Add(viewItem);
			}
			ViewItems = viewItems;
        }

        /// <summary>
        /// Blank fields count as valid because saving turns them into "00"; only a non-blank field
        /// failing the hex check blocks saving.
        /// </summary>
        private bool AreAllEnteredHexValuesCorrectInput()
        {
            foreach (var item in ViewItems)
            {
                if (!string.IsNullOrWhiteSpace(item.HexValue) && !item.IsCorrectInputHexValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Attached to every editable item so the save state follows typing.
        /// </summary>
        private void OnViewItemValueChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => CanSaveValue);
        }

        protected override void SaveValue()
        {
            // For example, ["A", "", "FF"] is saved as ["0A", "00", "FF"].
            var list = ViewItems.Select(x => string.IsNullOrWhiteSpace(x.HexValue) ? "00" : x.HexValue.PadLeft(2, '0')).ToList();
            UpdateValue(list);
        }
	}
}
