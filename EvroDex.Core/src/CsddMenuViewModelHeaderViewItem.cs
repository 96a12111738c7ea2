/*
 * View item carrying only a settable title for a menu header.
 */
using System;

namespace EvroDex.Core
{
	public class CsddMenuViewModelHeaderViewItem : ViewItem
	{
		public CsddMenuViewModelHeaderViewItem ()
		{
		}

		public String Title { get; set; }
	}
}
