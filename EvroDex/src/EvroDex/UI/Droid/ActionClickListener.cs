/*
 * Adapts a .NET delegate to Android's View.IOnClickListener. The generic form also stores one item
 * given at construction and passes it to the delegate on every click. A null delegate makes clicks
 * do nothing.
 */
using System;
using Android.Views;
using Java.Lang;

namespace EvroDex.UI.Droid
{
	public class ActionClickListener : Java.Lang.Object, View.IOnClickListener
	{
		private readonly Action _action;

		public ActionClickListener(Action action)
		{
			_action = action;
		}

		public void OnClick(View v)
		{
			if(_action != null) 
			{
				_action();
			}
		}
	}

	public class ActionClickListener<T> : Java.Lang.Object, View.IOnClickListener
	{
		private readonly Action<T> _action;
		private readonly T _item;

		public ActionClickListener(Action<T> action, T item)
		{
			_action = action;
			_item = item;
		}

		public void OnClick(View v)
		{
			if (_action != null)
			{
				_action(_item);
			}
		}
	}
}
