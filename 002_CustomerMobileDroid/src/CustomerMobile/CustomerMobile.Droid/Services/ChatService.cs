using System.Collections.Generic;
using System.Threading.Tasks;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// The chat. The chat vendor's SDK is not in this build: chat is reported as not available, and a session opened is not
    /// valid (the callers then offer "leave us a message" instead).
    /// </summary>
    public class ChatService : IChatService
    {
        public IChatSession ChatSession { get; private set; } = new ChatSession(false, false);

        public List<IChatServiceCallBack> Callbacks { get; } = new List<IChatServiceCallBack>();

        public void OpenSession()
        {
            ChatSession = new ChatSession(false, false);
        }

        public void CloseSession()
        {
            ChatSession = new ChatSession(false, false);
        }

        public Task<bool> isChatAvailable()
        {
            return Task.FromResult(false);
        }
    }
}
