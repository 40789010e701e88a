/*
 * Callback contract that passes the selected frequency, as a PaymentOption, back to its
 * implementer.
 */
using CustomerMobile.Core.Models.WebResponses.SmoothPay;

namespace CustomerMobile.Core.ViewModels.SmoothPay
{
    public interface ISelectPaymentFrequencyViewModelCallback
    {
        void DidSelectFrequency(PaymentOption option);
    }
}
