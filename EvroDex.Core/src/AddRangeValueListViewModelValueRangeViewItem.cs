/*
 * Represents a numeric span between a lower and an upper bound as a selectable list entry. It
 * displays its resolved name, or "low to high" when no name is set, and raises a property
 * notification whenever its selection changes.
 */
namespace EvroDex.Core
{
	public class AddRangeValueListViewModelValueRangeViewItem : ViewItem, ISelectableViewItem
	{
        private bool _isSelected;

        public AddRangeValueListViewModelValueRangeViewItem()
		{
		}

		public float LowestRangeValueFloat
		{
			get;
			set;
		}

		public float HighestRangeValueFloat
		{
			get;
			set;
		}

        public string Text
        {
            get;
            set;
        }

		public string DisplayString
		{
			get
			{
                if(Text != null)
                {
                   return Text;
                }
                else
                {
                    // With no name, bounds 0 and 10 render as "0 to 10", each number formatted
                    // with the current culture.
                    return LowestRangeValueFloat.ToString() + " to " + HighestRangeValueFloat.ToString();
                }
			}
		}

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public bool ShouldDisplayCurrentValue { get; set; }

        public float CurrentValue { get; set; }
    }
}
