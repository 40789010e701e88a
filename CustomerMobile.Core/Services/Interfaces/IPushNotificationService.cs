/*
 * Registers a notification token for an iOS or Android platform and deletes it; each call reports
 * success as a bool.
 */
using System.Threading.Tasks;

using CustomerMobile.Core.Models.WebResponses.NotificationToken;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IPushNotificationService
    {
        Task<bool> PostNotificationToken(NotificationTokenPlatfrom platform, string notificationToken);
        Task<bool> DeleteNotificationToken();
    }
}
