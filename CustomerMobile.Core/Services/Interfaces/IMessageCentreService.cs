/*
 * Message centre contract: it fetches a summary and a list, and its delete, read and received
 * calls take a long message id and return success as a bool; MessageViewModels holds line items
 * that callers share.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.MessageCentre;
using CustomerMobile.Core.ViewModels.Notifications;
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface IMessageCentreService : IBaseWebService {
        NotificationLineItemViewModel[] MessageViewModels { get; set; }
        Task<MessageSummary> GetMessageSummaryAsync();
        Task<Message[]> GetMessageListAsync();
        Task<bool> DeleteMessageAsync(long messageId);
        Task<bool> ReadMessageAsync(long messageId);
        Task<bool> MessagesReceived(long messageId);
    }
}
