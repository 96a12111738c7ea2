// Stands in for MvvmCross 5's view lookup (MvvmCross.Core.Views, MvvmCross.Core.ViewModels): which view shows which
// view model. A view's view model type is the type of its most derived public ViewModel property, when concrete.
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    /// <summary>A view (activity, fragment) that shows a view model.</summary>
    public interface IMvxView
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxViewsContainer
    {
        /// <summary>The view type that shows the view model type; throws when there is none.</summary>
        Type GetViewType(Type viewModelType);
    }

    public class MvxViewsContainer : IMvxViewsContainer
    {
        private readonly Dictionary<Type, Type> _views = new Dictionary<Type, Type>();

        /// <summary>Adds every concrete IMvxView of the assembly whose view model type is known.</summary>
        public void AddAll(Assembly assembly, IMvxViewModelTypeFinder finder)
        {
            foreach (var type in assembly.GetTypes())
            {
                if (!type.IsAbstract && !type.ContainsGenericParameters && typeof(IMvxView).IsAssignableFrom(type)
                    && finder.FindTypeOrNull(type) is Type viewModelType)
                    _views[viewModelType] = type;
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            return _views.TryGetValue(viewModelType, out var view) ? view
                : throw new KeyNotFoundException("No view is known for " + viewModelType.FullName);
        }
    }
}

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelTypeFinder
    {
        /// <summary>The view model type the view type shows, or null.</summary>
        Type FindTypeOrNull(Type candidateType);
    }

    public class MvxViewModelViewTypeFinder : IMvxViewModelTypeFinder
    {
        public Type FindTypeOrNull(Type candidateType)
        {
            for (var type = candidateType; type != null; type = type.BaseType)
            {
                var property = type.GetProperty("ViewModel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                var viewModelType = property?.PropertyType;
                if (viewModelType != null && typeof(IMvxViewModel).IsAssignableFrom(viewModelType)
                    && !viewModelType.IsAbstract && !viewModelType.IsInterface)
                    return viewModelType;
            }
            return null;
        }
    }
}
