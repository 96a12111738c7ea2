/*
 * Represents one category switch. Title mirrors Category, and ToggleSwitchCommand hands the item
 * itself to the view model's UpdateFilterCommand.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace EvroDex.Core
{
    public class FilterViewModelFilterViewItem : ViewItem
    {
        bool _value;

        public string Category { get; set; }
        public string Title { get { return Category; } }

        public bool Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        public ICommand UpdateFilterCommand { get; set; }

        public ICommand ToggleSwitchCommand
        {
            get
            {
                // The bool argument is ignored and the receiving command reads Value instead, so
                // Value must already hold the new switch state.
                return new MvxCommand<bool>(value => UpdateFilterCommand.Execute(this));
            }
        }
    }
}
