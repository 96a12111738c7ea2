/*
 * MvvmCross target binding that paints an Android view's background with a bound color resource
 * id. The id is turned into a color through ColorUtils and the view's Context.
 */
using System;
using Android.Views;
using MvvmCross.Binding.Droid.Target;

namespace EvroDex.UI.Droid
{
    public class BackgroundColorBinding : MvxAndroidTargetBinding
    {
        public BackgroundColorBinding(View view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            View view = target as View;

            // Only positive int values are applied. Zero, negatives, non-int values or a missing
            // view leave the current background unchanged.
            if (view != null && value is int && (int)value > 0)
            {
                var color = ColorUtils.GetColor(view.Context, (int)value);
                view.SetBackgroundColor(color);
            }
        }

        public override Type TargetType
        {
            get
            {
                return typeof(int);
            }
        }
    }
}
