/*
 * Custom target binding that sets a TextView's text colour from a bound colour resource id.
 */
using System;
using Android.Widget;
using MvvmCross.Binding.Droid.Target;
using EvroDex.Core;
using Android.Graphics;

namespace EvroDex.UI.Droid
{
    public class TextColorBinding : MvxAndroidTargetBinding
    {
        public TextColorBinding(TextView view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            var view = target as TextView;
            if (view != null && (value is int))
            {
                var colorInt = (int)value;
                // Only positive ints are resolved as resource ids; 0, negative values and non-int
                // values leave the current colour unchanged.
                if (colorInt > 0)
                {
                    var color = ColorUtils.GetColor(view.Context, colorInt);
                    view.SetTextColor(color);
                }
            }
        }

        public override Type TargetType
        {
            get { return typeof(int); }
        }
    }
}
