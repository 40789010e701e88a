/*
 * One earlier bill with its read type, date, bill id and amount. Each member is nullable, so a
 * missing key leaves null rather than a default.
 */
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products
{
    public class PastBill
    {
        [JsonProperty("readType")]
        public string ReadType { get; set; }

        [JsonProperty("date")]
        public DateTime? Date { get; set; }

        [JsonProperty("billId")]
        public string BillId { get; set; }

        [JsonProperty("amount")]
        public decimal? Amount { get; set; }
    }
}
