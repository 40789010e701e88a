/*
 * Chat contract: sessions open and close through it, the current session is exposed as an
 * IChatSession, and listeners are kept in a mutable Callbacks list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IChatService
    {
        void OpenSession();
        void CloseSession();
        IChatSession ChatSession { get; }

         List<IChatServiceCallBack> Callbacks { get; }

        Task<bool> isChatAvailable();
    }
}
