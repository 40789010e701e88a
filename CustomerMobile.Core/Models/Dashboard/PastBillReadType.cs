/*
 * Read kinds for past bills; Estimated and ActualMeterRead are aliases for Estimate (1) and Actual
 * (0).
 */
namespace CustomerMobile.Core.Models.Dashboard
{
    public enum PastBillReadType
    {
        Actual,
        Estimate,
        Estimated = Estimate,
        ActualMeterRead = Actual
    }
}
