/*
 * Tab kinds; FirstBill is an alias for FirstPage, so both equal 0.
 */
namespace CustomerMobile.Core.Models.UnderstandingYourBill
{
    public enum UnderstandingYourBillTabType
    {
        FirstPage,
        SecondPage,
        FirstBill = FirstPage
    }
}
