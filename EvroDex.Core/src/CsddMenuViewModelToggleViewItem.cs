/*
 * Menu item with a title, a bound toggle state and a command for the switch.
 */
using System.Windows.Input;

using MvvmCross.Platform;

namespace EvroDex.Core
{
    // This is a special model so that the item can be expressed vs. being embedded
    // using the XML (yay).
    public class CsddMenuViewModelToggleViewItem : ViewItem
    {
        private bool _value;

        public string Title { get; set; }

        public bool Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Change notification is raised on every set, even when the new value equals the
                // old one.
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        public ICommand ToggleSwitchCommand { get; set; }
    }
}
