// Stand-in for MvvmCross.Platforms.Android.Core.MvxAndroidSetup (MvvmCross 6.x/7.x): the MvxSetup start sequence
// with the Android view presenter, the current-top-activity service and the Android target bindings.
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        /// <summary>The assemblies that hold the app's views: the setup's own.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly };

        public override void InitializePrimary()
        {
            base.InitializePrimary();
            MvxActivity.ForgetLiveActivities();
            MvvmCross.Platforms.Android.Binding.MvxAndroidBindingBuilder.Register();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity());
        }

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected override void InitializeViewPresenter()
        {
            var presenter = CreateViewPresenter();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        /// <summary>
        /// Here the app comes from its parameterless constructor, unlike MvvmCross, which builds it
        /// through its IoC container.
        /// </summary>
        protected override IMvxApplication CreateApp() => new TApplication();
    }
}
