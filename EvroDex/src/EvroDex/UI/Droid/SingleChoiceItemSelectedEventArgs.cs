/*
 * Carries the zero-based position of the item picked in a SingleChoiceListDialogFragment to its
 * ItemSelected handlers.
 */
using System;

namespace EvroDex.UI.Droid
{
	public class SingleChoiceItemSelectedEventArgs : EventArgs
	{
		public int SelectedItemPosition { get; private set; }

		public SingleChoiceItemSelectedEventArgs(int selectedItemPostion)
		{
			SelectedItemPosition = selectedItemPostion;
		}
	}
}
