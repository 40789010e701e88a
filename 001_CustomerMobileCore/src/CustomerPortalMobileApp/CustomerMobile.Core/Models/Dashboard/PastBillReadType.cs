namespace CustomerMobile.Core.Models.Dashboard
{
    public enum PastBillReadType
    {
        Actual,
        Estimate
    }
}
