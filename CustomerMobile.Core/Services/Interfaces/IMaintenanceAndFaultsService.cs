/*
 * Contract for planned maintenance, current faults, and fault details by location reference, each
 * fetched as an array, plus a settable SelectedMaintenanceService that callers share.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IMaintenanceAndFaultsService : IBaseWebService
    {
        Task<PlannedMaintenanceResponse[]> GetPlannedMaintenanceListAsync();
        Task<CurrentFaultsResponse[]> GetCurrentFaultsListAsync();
        Task<FaultDetailsResponse[]> GetFaultDetailsListAsync(string locationReference);
        MaintenanceService SelectedMaintenanceService { get; set; }
	}
}
