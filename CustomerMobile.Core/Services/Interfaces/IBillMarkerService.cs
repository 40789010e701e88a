/*
 * Supplies BillModel markers for each of the two pages of a first bill and of a regular bill.
 */
using CustomerMobile.Core.Models.WebResponses.UnderstandingYourBill;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IBillMarkerService {
      BillModel GetFirstBillFirstPageMarkers();
      BillModel GetFirstBillSecondPageMarkers();
      BillModel GetRegularBillFirstPageMarkers();
      BillModel GetRegularBillSecondPageMarkers();
    }
}
