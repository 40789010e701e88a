/*
 * Contract for closing the open modals, given a BaseModalViewModel, and the maintenance screen;
 * each call returns an awaitable task.
 */
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IBackStackService
    {
        Task CloseAllModals(ViewModels.Base.BaseModalViewModel viewModel);
        Task CloseMaintenanceScreenIfOpen();
    }
}
