/*
 * Filter choices and tab kinds for maintenance and faults; Maintenance is an alias for
 * PlannedMaintenance (0).
 */
namespace CustomerMobile.Core.Models.MaintenanceAndFaults {
    public enum FilterType { Default, All, Power, PhoneAndInternet, Gas }

    public enum MaintenanceAndFaultsTabType
    {
        PlannedMaintenance,
        CurrentFaultsMap,
        Maintenance = PlannedMaintenance
    }
}
