/*
 * Target binding that installs a bound ITextInputFilter on a TextView through SetTextInputFilter.
 */
using System;
using Android.Widget;
using EvroDex.Core;
using MvvmCross.Binding.Droid.Target;

namespace EvroDex.UI.Droid
{
    public class TextInputFilterBinding : MvxAndroidTargetBinding
    {
        public TextInputFilterBinding(TextView view) : base(view)
        {
        }

        protected override void SetValueImpl(object target, object value)
        {
            TextView view = target as TextView;

            ITextInputFilter filter = value as ITextInputFilter;

            // Null or non-filter values are ignored, so any filter installed earlier stays in
            // place.
            if (view != null && filter != null)
            {
                view.SetTextInputFilter(filter);
            }
        }

        public override Type TargetType
        {
            get
            {
                return typeof(ITextInputFilter);
            }
        }
    }
}
