// Stand-in for MvvmCross.Core.MvxSetup (MvvmCross 6.x): the start sequence that a platform setup runs.
using System;
using System.Collections.Generic;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        protected IMvxApplication App { get; private set; }

        public virtual void InitializePrimary()
        {
            Mvx.CreateIoCProvider();
        }

        public virtual void InitializeSecondary()
        {
            var pluginManager = new MvxPluginManager();
            Mvx.IoCProvider.RegisterSingleton<IMvxPluginManager>(pluginManager);
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            App = CreateApp();
            Mvx.IoCProvider.RegisterSingleton<IMvxApplication>(App);
            App.LoadPlugins(pluginManager);
            App.Initialize();
            InitializeViewPresenter();
            // Startup runs here, blocking, at the end of setup; in MvvmCross the app start object
            // calls it instead.
            App.Startup().GetAwaiter().GetResult();
        }

        public void Initialize()
        {
            InitializePrimary();
            InitializeSecondary();
        }

        protected abstract IMvxApplication CreateApp();

        protected abstract void InitializeViewPresenter();

        protected virtual IEnumerable<Type> CreatableTypes() => GetType().Assembly.CreatableTypes();
    }
}
