/*
 * What's-new contract in which each real call has a mock twin, covering the content fetch, the
 * submission of notification ids and the tutorial submission.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IWhatsNewService : IBaseWebService {
		Task<string> GetWhatsNewAsync(CancellationToken? cancellationToken = null);
        Task<string> GetWhatsNewMocks();
        Task<bool> SubmitWhatsNew(int[] NotificationIds);
		Task<bool> SubmitWhatsNewMock();
	    Task<bool> SubmitTutorial();
        Task<bool> SubmitTutorialMock();
    }
}
