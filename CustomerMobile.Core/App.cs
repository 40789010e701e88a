/*
 * Sets up MvvmCross at startup. Every creatable type whose name ends in "Service" is registered
 * against its interfaces as a lazy singleton. AppViewModel is set as the first view model, and the
 * Messenger plugin is loaded after the base plugins.
 */
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Services;
using System.Threading.Tasks;
using CustomerMobile.Core.ViewModels;
using MvvmCross.Plugin.Messenger;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core
{
	public class App : MvxApplication
	{		
		public override void Initialize()
		{
			CreatableTypes()
				.EndingWith("Service")
				.AsInterfaces()
				.RegisterAsLazySingleton();

			RegisterAppStart<AppViewModel>();
		}

		public override Task Startup()
		{
			return base.Startup();
		}

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>();
        }
    }
}
