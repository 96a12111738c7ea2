/*
 * Selectable list item holding a title and a boolean value; only IsSelected raises a property
 * change, so bindings are not told of Title or Value changes.
 */
namespace EvroDex.Core
{
	public class EditBooleanValueViewItem : ViewItem, ISelectableViewItem
	{
		public EditBooleanValueViewItem(string title, bool value, bool isSelected)
		{
			Title = title;
			Value = value;
			IsSelected = isSelected;
		}

		public string Title { get; set; }

		public bool Value { get; set; }

		bool _isSelected;
		public bool IsSelected {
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
