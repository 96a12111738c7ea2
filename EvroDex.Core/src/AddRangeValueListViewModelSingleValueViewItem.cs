/*
 * Represents one fixed numeric value as a selectable list entry. It displays its resolved name
 * when one is set and otherwise the number itself, and it announces selection changes to bound
 * views.
 */
using System;

namespace EvroDex.Core
{
	public class AddRangeValueListViewModelSingleValueViewItem : ViewItem, ISelectableViewItem
	{
        private bool _isSelected;

		public AddRangeValueListViewModelSingleValueViewItem()
		{
		}

        public float Range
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
                // Only a null Text falls back to the number, so Range 5 with no name shows "5",
                // while an empty Text still shows as empty.
                if (Text != null)
                {
                    return Text;
                }
                else
                {
                    return Range.ToString();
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
    }
}
