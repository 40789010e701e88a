/*
 * Maintenance mode state: whether the app is down, plus a title, a message and store links; only
 * IsCurrentlyShowingMaintenanceScreen is read-only.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IMaintenanceModeService
    {
        bool IsCurrentlyShowingMaintenanceScreen { get; }
        bool IsDownForMaintenance { get; set; }
        string MaintenanceTitle { get; set; }
        string MaintenanceMessage { get; set; }
        /// <summary>
        /// Nullable, so an unset value is different from false.
        /// </summary>
        bool? IsStoreLink { get; set; }
        string iOSAppStorelURL { get; set; }
        string AndroidPlayStorelURL { get; set; }
    }
}
