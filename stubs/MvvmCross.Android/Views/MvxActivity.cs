// Stand-in for MvvmCross.Platforms.Android.Views.MvxActivity and IMvxAndroidCurrentTopActivity (MvvmCross 7.x, where
// MvxActivity is an AppCompat activity). OnCreate takes the view model from the presenter's cache (key in the intent)
// or, for an activity Android started directly, builds one by name (XView -> XViewModel) through IoC; the activity
// lifecycle drives the view model's (ViewCreated ... ViewDestroy), as in MvvmCross.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    // The activity that is in front: the last MvxActivity created, started or resumed that is still alive.
    internal sealed class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => MvvmCross.Platforms.Android.Views.MvxActivity.Top;
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxActivity : AppCompatActivity, IMvxView, IMvxBindingContextOwner, IMvxLayoutInflaterHolder
    {
        /// <summary>The intent extra under which the presenter passes the key of a cached view-model instance.</summary>
        internal const string SubViewModelKey = "MvxSubViewModelKey";

        static readonly List<MvxActivity> Live = new List<MvxActivity>();
        static MvxActivity _top;

        protected MvxActivity() { BindingContext = new MvxAndroidBindingContext(this, this); }

        internal static IReadOnlyList<MvxActivity> LiveActivities { get { lock (Live) return Live.ToList(); } }

        // A new app process starts with no activities (the setup runs once per process).
        internal static void ForgetLiveActivities()
        {
            lock (Live)
            {
                Live.Clear();
                _top = null;
            }
        }

        internal static Activity Top { get { lock (Live) return _top; } }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set
            {
                DataContext = value;
                OnViewModelSet();
            }
        }

        protected virtual void OnViewModelSet() { }

        void BecomeTop()
        {
            lock (Live)
            {
                if (!Live.Contains(this)) Live.Add(this);
                _top = this;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            BecomeTop();
            ViewModel = LoadViewModel();
            ViewModel?.ViewCreated();
        }

        protected override void OnStart()
        {
            base.OnStart();
            BecomeTop();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            BecomeTop();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            lock (Live)
            {
                Live.Remove(this);
                if (_top == this) _top = Live.LastOrDefault();
            }
            base.OnDestroy();
        }

        IMvxViewModel LoadViewModel()
        {
            var key = Intent?.GetIntExtra(SubViewModelKey, -1) ?? -1;
            var cached = key >= 0 ? MvxChildViewModelCache.Take(key) : null;
            if (cached != null) return cached;

            var viewModelType = FindViewModelType();
            if (viewModelType == null) return null;
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
            viewModel.Prepare();
            viewModel.Initialize().GetAwaiter().GetResult();
            return viewModel;
        }

        // By name, as MvvmCross's view-model locator does: XView is shown for XViewModel.
        Type FindViewModelType()
        {
            var name = GetType().Name + "Model";
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var match = types.FirstOrDefault(t => t.Name == name && typeof(IMvxViewModel).IsAssignableFrom(t) && !t.IsAbstract);
                if (match != null) return match;
            }
            return null;
        }
    }
}
