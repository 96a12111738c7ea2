/*
 * A bindable row pairing a title with a value reference's display value; only Value raises a
 * property-changed notification, so bound views update when the value text is reassigned.
 */
using QuasaDex.Iodd;
using QuasaDex.Iodd.Core;
using System.Windows.Input;

namespace EvroDex.Core
{
    public class CsddMenuViewModelTitleValueViewItem : ViewItem, IClickableViewItem
    {
        string _value = null;

        public IValueReference ValueReference { get; set; }
        public DisplayFormatDefinition DisplayFormat { get; set; }
        public AccessRightsT AccessRights { get; set; }
        public string Title { get; set; }
        public string Value { get => _value; set { _value = value; RaisePropertyChanged(nameof(Value)); } }
        public int SelectedIndex { get; set; }
        public bool IsEditable { get; set; }

        public ICommand Command { get; set; }
    }
}
