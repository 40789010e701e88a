/*
 * Fetches setup data with cancellation, then submits a setup given a frequency string, a DateTime,
 * a bank account number, a branch and an account name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.SmoothPay;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISmoothPayService : IBaseWebService
    {
        Task<SmoothPayWebResponse> GetSmoothPayAsync(CancellationToken cancellationToken);
        Task<SmoothPaySubmitWebResponse> SubmitSetupSmoothPay(string paymentFrequency, DateTime date, string bankAccountNumber, string branch, string accountName);
    }
}
