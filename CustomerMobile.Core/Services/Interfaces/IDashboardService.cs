/*
 * Dashboard contract with one awaitable step, PrepareData, which returns a PrepareDataResponse.
 */
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface IDashboardService {
        Task<PrepareDataResponse> PrepareData();
    }
}
