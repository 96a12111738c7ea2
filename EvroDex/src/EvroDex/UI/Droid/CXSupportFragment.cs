/*
 * Tracks whether a fragment is actually on screen. That state combines four conditions: the parent
 * is shown, the fragment is started, IsVisible, and UserVisibleHint. Every setter or lifecycle
 * event that can change one of them re-evaluates the state. Only a transition calls OnShown or
 * OnHidden. Those calls tell the view model it will appear or disappear and push IsShown into the
 * IsParentShown of each child CXSupportFragment, which cascades down the tree. OnStart also clears
 * the view model's cache entry.
 */
using Android.OS;
using Android.Support.V4.App;
using QuasaDex.Core.Core;
using QuasaDex.Core.Droid.Fragging;
using QuasaDex.Core.Droid.Fragging.Fragments;

namespace EvroDex.UI.Droid
{
    [MvxOwnedViewModelFragmentAttribute]
    public class CXSupportFragment : MvxFragment
    {
        private const string LogTag = "NMSupportFragment";

        /// <summary>
        /// Defaults to true so that a fragment without a CXSupportFragment parent is not held
        /// hidden by this condition. Parents overwrite it in OnAttachFragment.
        /// </summary>
        private bool _isParentShown = true;
        private bool _isStarted;
        private bool _isShown;

        /// <summary>
        /// Hides the base property with a cast, which throws InvalidCastException if the bound view
        /// model is not an NMViewModel.
        /// </summary>
        public new NMViewModel ViewModel
        {
            get => (NMViewModel) base.ViewModel;
            set => base.ViewModel = value;
        }

        public bool IsParentShown
        {
            get
            {
                return _isParentShown;
            }
            set
            {
                _isParentShown = value;
                OnNotifyViewAppearanceChangeIfNecessary();
            }
        }

        /// <summary>
        /// Changes only inside OnNotifyViewAppearanceChangeIfNecessary.
        /// </summary>
        public bool IsShown => _isShown;

        protected bool IsStarted
        {
            get
            {
                return _isStarted;
            }
            set
            {
                _isStarted = value;
                OnNotifyViewAppearanceChangeIfNecessary();
            }
        }
        
        public override bool UserVisibleHint
        {
            get => base.UserVisibleHint;
            set
            {
                // Sets the base value before re-evaluating, so the check sees the new hint.
                base.UserVisibleHint = value;
                OnNotifyViewAppearanceChangeIfNecessary();
            }
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override void OnStart()
        {
            base.OnStart();
            
            // Reads this.ViewModel.GetType(), so a view model must be bound by OnStart. The cache
            // is cleared before IsStarted is set, because setting IsStarted can immediately raise
            // OnShown.
            this.RemoveViewModelFromCacheIfNecessary();
            this.IsStarted = true;
        }

        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);
            // Hiding changes IsVisible, so the shown state has to be re-checked here.
            this.OnNotifyViewAppearanceChangeIfNecessary();
        }

        /// <summary>
        /// The view model of a fragment may be cached so it is available for multiple instances of the same type.
        /// When the fragment dies, the view model is still cached.
        /// To prevent leaks we remove the view model from the cache by reading and clearing it.
        /// </summary>
        private void RemoveViewModelFromCacheIfNecessary()
        {
            var mvxMultipleViewModelCache = MvvmCross.Platform.Mvx.Resolve<MvvmCross.Droid.Views.IMvxMultipleViewModelCache>();
            // Removes the entry stored under the view model type and the "singleInstanceCache"
            // key. The returned value is discarded because only the removal matters.
            mvxMultipleViewModelCache.GetAndClear(this.ViewModel.GetType(), "singleInstanceCache");
        }

        public override void OnStop()
        {
            base.OnStop();

            // Can fire OnHidden if the fragment was shown.
            this.IsStarted = false;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Acts only on a change. For example, OnStop sets IsStarted to false and fires OnHidden
        /// once; a second false assignment finds _isShown already false and does nothing. _isShown
        /// is updated before the callback so that children read the new value.
        /// </summary>
        protected void OnNotifyViewAppearanceChangeIfNecessary()
        {
            if (!this._isShown && this.AreAllVisibilityRequirementsFulfilled())
            {
                this._isShown = true;
                this.OnShown();
            }
            else if (this._isShown && !this.AreAllVisibilityRequirementsFulfilled())
            {
                this._isShown = false;
                this.OnHidden();
            }
        }

        /// <summary>
        /// A subclass that adds a condition must call OnNotifyViewAppearanceChangeIfNecessary
        /// whenever that condition changes, otherwise the extra condition is only noticed at the
        /// next unrelated re-check.
        /// </summary>
        protected virtual bool AreAllVisibilityRequirementsFulfilled()
        {
            return this.IsParentShown && this.IsStarted && this.IsVisible && this.UserVisibleHint;
        }

        /// <summary>
        /// _isShown is already true at this point, so children receive IsParentShown = true.
        /// Overrides should call base to keep the view model and the children in step.
        /// </summary>
        public virtual void OnShown()
        {
            ViewModel.OnViewModelWillAppear();
            this.OnNotifyChildFragmentsOfParentVisibilityChange();
        }

        public virtual void OnHidden()
        {
            ViewModel.OnViewModelWillDisappear();
            this.OnNotifyChildFragmentsOfParentVisibilityChange();
        }

        private void OnNotifyChildFragmentsOfParentVisibilityChange()
        {
            // The child fragment list can be null, so it is checked before iterating.
            if (this.ChildFragmentManager.Fragments != null)
            {
                // Updates only direct children. Grandchildren are reached through each child's
                // IsParentShown setter.
                foreach (var childFragment in this.ChildFragmentManager.Fragments)
                {
                    if (childFragment is CXSupportFragment fragment)
                    {
                        fragment.IsParentShown = this.IsShown;
                    }
                }
            }
        }

        public override void OnAttachFragment(Fragment childFragment)
        {
            base.OnAttachFragment(childFragment);

            if (childFragment is CXSupportFragment fragment)
            {
                // Gives a newly attached child the parent's current state. Otherwise its default
                // of true could let it appear under a hidden parent.
                fragment.IsParentShown = this.IsShown;
            }
        }
    }
}
