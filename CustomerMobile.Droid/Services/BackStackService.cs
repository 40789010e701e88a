using System.Threading.Tasks;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Views;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    public class BackStackService : IBackStackService
    {
        /// <summary>
        /// The modal screens are activities started over the DashboardView: pop back to it (the presenter clears the
        /// activities above it).
        /// </summary>
        public Task CloseAllModals(BaseModalViewModel viewModel)
        {
            return Mvx.IoCProvider.Resolve<IMvxNavigationService>().PopToViewModel<DashboardViewModel>();
        }

        public Task CloseMaintenanceScreenIfOpen()
        {
            // Only the top activity is checked, so a maintenance screen lower in the stack stays
            // open.
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity is MaintenanceModeView)
            {
                activity.Finish();
            }
            // Finish needs no awaiting, so the task is already complete.
            return Task.CompletedTask;
        }
    }
}
