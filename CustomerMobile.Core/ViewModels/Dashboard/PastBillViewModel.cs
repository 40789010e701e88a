/*
 * Holds display values for one past bill: one SetData overload fills dash placeholders, the other
 * formats a real bill with a caller-supplied percentage.
 */
using System;
using System.Linq;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Utilities;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class PastBillViewModel
    {
        public string Amount { get; private set; }
        public string Date { get; private set; }
        public bool IsCredit { get; private set; }
        public double Percentage { get; private set; }
        public PastBillReadType ReadType { get; private set; }
        
        public void SetData()
        {
            Amount = "―";
            Date = "―";
            IsCredit = false;
            Percentage = 0;
            ReadType = PastBillReadType.Actual;
        }
        
        public void SetData(PastBill bill, double percentage)
        {
            Percentage = percentage;

            // The shown amount is unsigned; the sign survives only in IsCredit, so -45 and 45 give
            // the same text.
            var price = Math.Abs(bill.Amount.Value);
            Amount = price.ToCurrencyString(true);

            if (price >= 1000)
            {
                // From 1000 up, everything after the first '.' is dropped.
                Amount = Amount.Split('.').FirstOrDefault();
            }
            
            Date = bill.Date.Value.ToNewZealandStandardTime().ToString("dd/MM");
            IsCredit = bill.Amount.Value < 0;

            // Only the exact string "Actual" counts as actual; any other value, including null,
            // becomes estimated.
            ReadType = bill.ReadType == "Actual" ? PastBillReadType.Actual : PastBillReadType.Estimated;
        }
    }
}
