/*
 * Bill kinds, FirstBill as 0 and RegularBill as 1, which match the first-bill and regular-bill
 * getters of IBillMarkerService.
 */
namespace CustomerMobile.Core.Models.UnderstandingYourBill
{
    public enum UnderstandingYourBillType
    {
        FirstBill,
        RegularBill
    }
}
