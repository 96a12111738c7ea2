// Stands in for MvvmCross 5's view-model layer (MvvmCross.Core.ViewModels): property-change notification,
// view models with navigation through IMvxViewDispatcher, requests, bundles, hints, app start and application.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using MvvmCross.Core.Platform;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Raises the event synchronously on the calling thread. MvvmCross 5 by default marshals
        /// PropertyChanged onto the UI thread.
        /// </summary>
        public void RaisePropertyChanged(string whichProperty)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(whichProperty));
        }
    }

    public interface IMvxViewModel
    {
        void Start();
        void SaveState(IMvxBundle state);
        void ReloadState(IMvxBundle state);
    }

    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void Start()
        {
        }

        public void SaveState(IMvxBundle state) => SaveStateToBundle(state);

        public void ReloadState(IMvxBundle state) => ReloadFromBundle(state);

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }

        protected bool Close(IMvxViewModel viewModel) => ChangePresentation(new MvxClosePresentationHint(viewModel));

        protected bool ChangePresentation(MvxPresentationHint hint) => Mvx.Resolve<IMvxViewDispatcher>().ChangePresentation(hint);

        /// <summary>The object's simple public properties become the request's parameter values.</summary>
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel<TViewModel>(new MvxBundle(MvxParameterValues.FromObject(parameterValuesObject)), presentationBundle);
        }

        protected bool ShowViewModel<TViewModel>(IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            var request = new MvxViewModelRequest(typeof(TViewModel), parameterBundle, presentationBundle);
            return Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(request);
        }
    }

    /// <summary>
    /// Builds the view model a request asks for: IoC construction, every public Init called with the
    /// request's parameter values, ReloadState with the saved state (if any), then Start.
    /// </summary>
    public static class MvxViewModelLoader
    {
        public static IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            var values = request.ParameterValues ?? new Dictionary<string, string>();
            foreach (var init in request.ViewModelType.GetMethods())
            {
                if (init.Name != "Init" || init.IsStatic || init.IsAbstract)
                    continue;
                var parameters = init.GetParameters();
                var arguments = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    var parameter = parameters[i];
                    if (parameters.Length == 1 && !MvxParameterValues.CanParse(parameter.ParameterType))
                        arguments[i] = MvxParameterValues.ToObject(values, parameter.ParameterType);
                    else if (values.TryGetValue(parameter.Name, out var value))
                        arguments[i] = MvxParameterValues.Parse(value, parameter.ParameterType);
                    else
                        arguments[i] = parameter.IsOptional ? Type.Missing : MvxParameterValues.Parse(null, parameter.ParameterType);
                }
                init.Invoke(viewModel, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            if (savedState != null)
                viewModel.ReloadState(savedState);
            viewModel.Start();
            return viewModel;
        }
    }

    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }

    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint()
        {
        }
    }

    /// <summary>Asks the presenter to close the view showing the view model.</summary>
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    /// <summary>Starts the app by showing TViewModel without parameters.</summary>
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        /// <summary>
        /// The hint is ignored. MvvmCross's MvxAppStart passes a non-null hint to the view model as
        /// its parameter values.
        /// </summary>
        public void Start(object hint = null)
        {
            Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), null, null));
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>Registers the app start the platform runs once setup is done.</summary>
        protected void RegisterAppStart(IMvxAppStart appStart) => Mvx.RegisterSingleton(appStart);
    }
}
