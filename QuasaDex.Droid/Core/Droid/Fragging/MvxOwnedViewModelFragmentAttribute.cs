using System;

namespace QuasaDex.Core.Droid.Fragging
{
    /// <summary>
    /// Marks a fragment class that loads its own view model from the request in its arguments,
    /// instead of being given one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class MvxOwnedViewModelFragmentAttribute : Attribute
    {
    }
}
