// Stand-in for MvvmCross.Platforms.Android.Presenters (MvvmCross 6.x/7.x): the presenter finds an activity for a view
// model by name (XViewModel -> XView) in the view assemblies and starts it with an intent; a view-model instance travels
// through a cache whose key is in the intent's extras. Close finishes the live activity of the view model.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    public class MvxAndroidViewPresenter : IMvxAndroidViewPresenter
    {
        public MvxAndroidViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            AndroidViewAssemblies = androidViewAssemblies?.ToList() ?? new List<Assembly>();
        }

        protected IEnumerable<Assembly> AndroidViewAssemblies { get; }

        protected virtual Activity CurrentActivity
            => Mvx.IoCProvider.TryResolve<IMvxAndroidCurrentTopActivity>(out var top) ? top.Activity : null;

        public virtual Task<bool> Show(MvxViewModelRequest request)
        {
            ShowIntent(CreateIntentForRequest(request), null);
            return Task.FromResult(true);
        }

        protected virtual Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            var intent = new Intent(Application.Context, FindViewType(request.ViewModelType));
            intent.AddFlags(ActivityFlags.NewTask);
            if (request is MvxViewModelInstanceRequest instanceRequest && instanceRequest.ViewModelInstance != null)
                intent.PutExtra(MvxActivity.SubViewModelKey, MvxChildViewModelCache.Cache(instanceRequest.ViewModelInstance));
            return intent;
        }

        protected virtual void ShowIntent(Intent intent, Bundle bundle)
        {
            var context = CurrentActivity ?? Application.Context;
            context.StartActivity(intent, bundle);
        }

        /// <summary>
        /// Every hint is refused here with false. MvvmCross's presenter acts on hints such as a
        /// close hint.
        /// </summary>
        public virtual Task<bool> ChangePresentation(MvxPresentationHint hint) => Task.FromResult(false);

        public virtual Task<bool> Close(IMvxViewModel viewModel)
        {
            var activity = MvxActivity.LiveActivities.LastOrDefault(a => ReferenceEquals(a.ViewModel, viewModel));
            if (activity == null) return Task.FromResult(false);
            activity.Finish();
            return Task.FromResult(true);
        }

        /// <summary>The activity class for a view-model class: XViewModel is shown by XView.</summary>
        protected Type FindViewType(Type viewModelType)
        {
            if (viewModelType == null) throw new ArgumentNullException(nameof(viewModelType));
            var name = viewModelType.Name;
            var tick = name.IndexOf('`');
            if (tick >= 0) name = name.Substring(0, tick);
            var viewName = name.EndsWith("ViewModel", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Model".Length) : name + "View";
            var viewType = AndroidViewAssemblies
                .SelectMany(TypesOf)
                .FirstOrDefault(t => t.Name == viewName && typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract);
            return viewType ?? throw new InvalidOperationException(
                $"No view found for {viewModelType.FullName}: no activity named {viewName} in {string.Join(", ", AndroidViewAssemblies.Select(a => a.GetName().Name))}");
        }

        static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }

    // MvvmCross's child view-model cache: holds a view-model instance until the activity started for it takes it.
    internal static class MvxChildViewModelCache
    {
        static readonly Dictionary<int, IMvxViewModel> Cached = new Dictionary<int, IMvxViewModel>();
        static int _lastKey;

        public static int Cache(IMvxViewModel viewModel)
        {
            lock (Cached)
            {
                Cached[++_lastKey] = viewModel;
                return _lastKey;
            }
        }

        public static IMvxViewModel Take(int key)
        {
            lock (Cached)
            {
                if (!Cached.TryGetValue(key, out var viewModel)) return null;
                Cached.Remove(key);
                return viewModel;
            }
        }
    }
}

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    // The Droid imports this namespace; it uses none of its presentation attributes.
    public class MvxActivityPresentationAttribute : MvvmCross.Presenters.Attributes.MvxBasePresentationAttribute
    {
    }
}
