/*
 * Read-only view of a chat session's availability, validity, connection and chatbot flags.
 */
namespace CustomerMobile.Core.Services.Interfaces
{

    public interface IChatSession {

        bool isAvailable { get; }
        bool isValid { get; }
        bool isConnected { get; }
        bool isChatBot { get; }
    }
}
