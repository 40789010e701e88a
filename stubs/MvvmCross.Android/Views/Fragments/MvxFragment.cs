// Stand-in for MvvmCross.Platforms.Android.Views.Fragments (MvvmCross 7.x): MvxFragment, MvxFragment<TViewModel>,
// MvxDialogFragment (binding-context owners whose ViewModel is their DataContext), EnsureBindingContextIsSet and
// FindFragmentByTag<T>; and MvvmCross.Platforms.Android.Views.ViewPager.MvxCachingFragmentPagerAdapter.
using System;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public interface IMvxFragmentView : IMvxView, IMvxBindingContextOwner
    {
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>Gives the fragment an Android binding context on the inflater if it has none.</summary>
        public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment, LayoutInflater inflater)
        {
            if (fragment.BindingContext is IMvxAndroidBindingContext androidContext)
            {
                androidContext.LayoutInflaterHolder ??= new InflaterHolder(inflater);
                return;
            }
            fragment.BindingContext = new MvxAndroidBindingContext(inflater?.Context, new InflaterHolder(inflater), fragment.BindingContext?.DataContext);
        }

        public static TFragment FindFragmentByTag<TFragment>(this FragmentActivity activity, string tag) where TFragment : Fragment
            => (TFragment)activity.SupportFragmentManager.FindFragmentByTag(tag);

        sealed class InflaterHolder : IMvxLayoutInflaterHolder
        {
            public InflaterHolder(LayoutInflater inflater) { LayoutInflater = inflater; }
            public LayoutInflater LayoutInflater { get; }
        }
    }

    public class MvxFragment : Fragment, IMvxFragmentView
    {
        public MvxFragment() { BindingContext = new MvxAndroidBindingContext(null, null); }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public virtual IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public MvxFragment() { }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public class MvxDialogFragment : DialogFragment, IMvxFragmentView
    {
        public MvxDialogFragment() { BindingContext = new MvxAndroidBindingContext(null, null); }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            BindingContext.ClearAllBindings();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set => DataContext = value;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.ViewPager
{
    // Each page is the fragment GetItem gives, added to the pager's fragment manager in the pager (tag
    // "android:switcher:<pager id>:<position>") and kept while the pager holds it.
    public abstract class MvxCachingFragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager _fragmentManager;
        FragmentTransaction _transaction;

        protected MvxCachingFragmentPagerAdapter(FragmentManager fragmentManager) { _fragmentManager = fragmentManager; }

        public abstract Fragment GetItem(int position, Fragment.SavedState fragmentSavedState = null);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            (_transaction ??= _fragmentManager.BeginTransaction()).Add(container.Id, fragment, $"android:switcher:{container.Id}:{position}");
            return fragment;
        }

        /// <summary>
        /// A page is removed here without its state being saved, and InstantiateItem never passes a
        /// saved state to GetItem. The MvvmCross caching adapter saves each destroyed page's state
        /// and hands it back to GetItem when the page returns.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            => (_transaction ??= _fragmentManager.BeginTransaction()).Remove((Fragment)@object);

        public override void FinishUpdate(ViewGroup container)
        {
            _transaction?.CommitAllowingStateLoss();
            _transaction = null;
        }
    }
}
