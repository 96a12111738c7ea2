/*
 * Holds one byte field of the hex editor: its 1-based position, the entered text, and whether it
 * may be edited. Setting HexValue notifies bindings of the value and of its validity, then raises
 * ValueChanged, which the owning editor uses to refresh its save state. The two editing commands
 * and the first-responder flag are set by that editor to move focus from field to field.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace EvroDex.Core
{
	public class HexValueViewModelViewItem : ViewItem
	{
        private int _indexer;
        private string _hexValue;

        private bool _textFieldShouldBecomeFirstResponder;

        public HexValueViewModelViewItem(bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
        }

        public event EventHandler ValueChanged;
        /// <summary>
        /// The handler is copied to a local first, so one removed between the null check and the
        /// call is not invoked as null.
        /// </summary>
        private void RaiseValueChanged()
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool IsReadOnly
        {
            get; private set;
        }

        public int Indexer
        {
            get { return _indexer; }
            set
            {
                _indexer = value;
                RaisePropertyChanged(() => Indexer);

                Expression<Func<string>> expressionForIndexerDisplayProperty =(() => IndexerDisplayString);
                RaisePropertyChanged(expressionForIndexerDisplayProperty);
            }
        }

        public string IndexerDisplayString
        {
            // Zero-padded to three digits, so 7 shows "007", while values above 999 keep all their
            // digits.
            get { return string.Format("{0:000}", Indexer); }
        }

        public string HexIndicator
        {
            get { return NMResources.GetString("EditHexValueViewModelViewItemHexIndicator"); }
        }

		/// <summary>
		/// ValueChanged fires on every assignment, even when the text is unchanged; the editor's
		/// first assignment happens before its handler is attached.
		/// </summary>
		public string HexValue
		{
            get { return _hexValue; }
            set
            {
                _hexValue = value;
                RaisePropertyChanged(() => HexValue);

                Expression<Func<bool>> expressionForIsCorrectInputHexValueProperty = (() => IsCorrectInputHexValue);
                RaisePropertyChanged(expressionForIsCorrectInputHexValueProperty);
                RaiseValueChanged();
            }
		}

        public string HexValueHint
        {
            get { return "00"; }
        }

        public ITextInputFilter HexValueTextInputFilter
        {
            // Built anew on each read, combining a hex-character filter, a capitalizing filter and
            // a two-character limit.
            get { return new MultiTextInputFilter(new HexCharactersTextInputFilter(), new CapitalizeCharactersTextInputFilter(), new MaxLengthTextInputFilter(2)); }
        }

        public bool IsCorrectInputHexValue
        {
            get {return HexValue.IsCorrectHexValue(); }
        }

        /// <summary>
        /// The editor sets this to true to ask the view to focus this field, and clears it when
        /// editing leaves the last field.
        /// </summary>
        public bool TextFieldShouldBecomeFirstResponder
        {
            get { return _textFieldShouldBecomeFirstResponder; }
            set
            {
                _textFieldShouldBecomeFirstResponder = value;
                RaisePropertyChanged(() => TextFieldShouldBecomeFirstResponder);
            }
        }

        public IMvxCommand ValueTextFieldDidBeginEditingCommand{
            set;
            get;
        }

        public IMvxCommand ValueTextFieldDidEndEditingCommand
        {
            set;
            get;
        }
	}
}
