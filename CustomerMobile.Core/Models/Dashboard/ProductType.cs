/*
 * Product kinds, numbered from Power as 0 through Mobile as 5.
 */
namespace CustomerMobile.Core.Models.Dashboard
{
    public enum ProductType
    {
        Power,
        Broadband,
        Phone,
        Lpg,
        ReticulatedGas,
        Mobile
    }
}
