/*
 * Onboarding contract for meter reads, available dates, order tracking and confirmation; most
 * calls take an endpoint string, and the confirmation actions and items are settable state.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Onboarding;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IOnboardingService : IBaseWebService
    {
        Task<MeterReadsWebResponse> GetMeterReadsAsync(string urlEndPoint, CancellationToken cancellationToken);
        /// <summary>
        /// serialNumberAndFileNames maps each serial number to a file name.
        /// </summary>
        Task<bool> SubmitMeterReadAsync(string urlEndPoint, string orderId, Dictionary<string, string> serialNumberAndFileNames);
        Task<AvailableDatesWebResponse> GetAvailableDatesAsync(string urlEndPoint, CancellationToken cancellationToken);
        Task<TrackYourOrder> GetOrderTrackingDetailsAsync(string orderId);
        Task<List<TrackYourOrder>> GetAddressServicesTrackingDetailAsync(string address);
        Task<ConfirmationDetailsWebResponse> GetConfirmationDetailsAsync(string urlEndPoint);
        Task<ConfirmationWebResponse> SubmitConfirmationAsync(string urlEndPoint);
        /// <summary>
        /// Identifies the new date by a long id and an int slot order.
        /// </summary>
        Task<ConfirmationDetailsWebResponse> SubmitDateChangeAsync(string urlEndPoint, long dateId, int slotOrder);
        /// <summary>
        /// Synchronous, unlike the other calls here.
        /// </summary>
        List<TrackYourOrder> GetAccordionMocks();
        OnboardingAction[] ConfirmationActions { get; set; }
        ConfirmationItem[] ConfirmationItems { get; set; }
    }
}
