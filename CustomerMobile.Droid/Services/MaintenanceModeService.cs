/*
 * Holds maintenance-mode state that other code sets and reads. The only computed value is
 * IsCurrentlyShowingMaintenanceScreen, which checks whether the current top activity is
 * MaintenanceModeView.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Droid.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    public class MaintenanceModeService : IMaintenanceModeService
    {
        /// <summary>
        /// Gives false when the resolved tracker is null or has no activity, because a null operand
        /// fails the type test.
        /// </summary>
        public bool IsCurrentlyShowingMaintenanceScreen => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>()?.Activity is MaintenanceModeView;
		public bool IsDownForMaintenance { get; set; }
		public string MaintenanceTitle { get; set; }
		public string MaintenanceMessage { get; set; }
		public bool? IsStoreLink { get; set; }
		public string iOSAppStorelURL { get; set; }
		public string AndroidPlayStorelURL { get; set; }

		/// <summary>
		/// The defaults mean not in maintenance, no store link and empty text, so readers see no
		/// null strings until a setter assigns one.
		/// </summary>
		public MaintenanceModeService()
        {
            IsDownForMaintenance = false;
			MaintenanceTitle = string.Empty;
			MaintenanceMessage = string.Empty;
			IsStoreLink = false;
			iOSAppStorelURL = string.Empty;
			AndroidPlayStorelURL = string.Empty;
        }
    }
}
