/*
 * Base fragment for dashboard pages that turns two view-model visibility flags into overridable
 * hooks. OnCreateView binds WillBecomeVisible and DidBecomeVisible to the BasePagedViewModel, and
 * whenever the binding pushes true into one of them, its setter calls ViewWillAppear or
 * ViewDidAppear for subclasses to override.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;

namespace CustomerMobile.Droid.Views.Dashboard
{
    public class BasePagedView : MvvmCross.Platforms.Android.Views.Fragments.MvxFragment
    {
        private bool _didBecomeVisible;
        private bool _willBecomeVisible;

        public bool DidBecomeVisible
        {
            get => _didBecomeVisible;
            set
            {
                _didBecomeVisible = value;

                // Only a true value fires the hook, so false just records the state, and each
                // later true fires the hook again.
                if (DidBecomeVisible)
                {
                    ViewDidAppear();
                }
            }
        }

        public bool WillBecomeVisible
        {
            get => _willBecomeVisible;
            set
            {
                _willBecomeVisible = value;

                if (WillBecomeVisible)
                {
                    ViewWillAppear();
                }
            }
        }

        public virtual void ViewDidAppear() { }
        public virtual void ViewWillAppear() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Subclasses call this base method first, so these two bindings exist before they
            // inflate their own layout and add their own bindings.
            var set = this.CreateBindingSet<BasePagedView, BasePagedViewModel>();
            set.Bind(this).For(v => v.WillBecomeVisible).To(vm => vm.WillBecomeVisible);
            set.Bind(this).For(v => v.DidBecomeVisible).To(vm => vm.DidBecomeVisible);
            set.Apply();
            return null;
        }
    }
}
