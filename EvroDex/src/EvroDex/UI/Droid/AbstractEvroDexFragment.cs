/*
 * Support fragment base that keeps subclass-defined view state across both view destruction and
 * instance-state saving, and reads the navigation request stored in its arguments. When the view
 * is destroyed, OnSaveCustomViewState fills a private bundle. OnSaveInstanceState copies that
 * bundle into the outgoing state. If the view is still alive and nothing was captured yet, it
 * captures a fresh bundle first. OnViewStateRestored passes either the system bundle or the
 * retained one to OnRestoreCustomViewState and then drops the retained copy. The generic subclass
 * narrows ViewModel to a specific view model type.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Core.Core;

namespace EvroDex.UI.Droid
{
    public abstract class AbstractEvroDexFragment : CXSupportFragment
    {
        /// <summary>
        /// State captured when the view was torn down, kept until the next restore; null when
        /// nothing is pending.
        /// </summary>
        Bundle _savedViewState;

        /// <summary>
        /// Deserializes the request JSON kept under the MvvmCross argument key, using the
        /// registered navigation serializer; yields null when there are no arguments, the key is
        /// missing or empty, or no serializer is registered.
        /// </summary>
        protected MvxViewModelRequest Request
        {
            get
            {
                if (this.Arguments != null)
                {
                    var cachedJsonRequest = Arguments.GetString("__mvxViewModelRequest");
                    IMvxNavigationSerializer serializer;
                    if (!string.IsNullOrEmpty(cachedJsonRequest) &&
                        Mvx.TryResolve(out serializer))
                    {
                        return serializer.Serializer.DeserializeObject<MvxViewModelRequest>(cachedJsonRequest);
                    }
                }
                return null;
            }
        }

        public new NMViewModel ViewModel
        {
            // A direct cast, so a view model that is not an NMViewModel throws
            // InvalidCastException instead of returning null.
            get { return (NMViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            RestoreState(savedInstanceState);
        }

        public override void OnDestroyView()
        {
            // Capture runs before the base call, so subclasses see the fragment before base
            // teardown.
            SaveViewState();
            base.OnDestroyView();
        }

        void SaveViewState()
        {
            _savedViewState = new Bundle();
            OnSaveCustomViewState(_savedViewState);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // A fragment whose view was never destroyed has no captured bundle yet, so one is
            // taken now; with no view and nothing captured, no custom state is added.
            if (_savedViewState == null && View != null)
            {
                SaveViewState();
            }

            if (_savedViewState != null)
            {
                try
                {
                    // An exception while copying is ignored, so the rest of instance saving still
                    // completes, just without the custom state.
                    outState.PutAll(_savedViewState);
                }
                catch (Exception) {}
            }
        }

        void RestoreState(Bundle savedInstanceState)
        {
            Bundle state = savedInstanceState;

            // The system bundle wins; the retained bundle is used only when the view is rebuilt
            // without instance state, e.g. returning from the back stack.
            if (state == null && _savedViewState != null)
            {
                state = _savedViewState;
            }

            if (state != null)
            {
                OnRestoreCustomViewState(state);
            }

            // Cleared on every path so a stale bundle is never replayed on a later restore.
            _savedViewState = null;
        }

        /// <summary>
        /// Hook for subclasses; the default does nothing.
        /// </summary>
        public virtual void OnRestoreCustomViewState(Bundle viewState)
        {
        }

        /// <summary>
        /// Hook for subclasses to write view state; called on view destruction or on instance save.
        /// </summary>
        public virtual void OnSaveCustomViewState(Bundle outState)
        {
        }
    }

    public abstract class AbstractEvroDexFragment<TViewModel> : AbstractEvroDexFragment
        where TViewModel : NMViewModel
    {
        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
