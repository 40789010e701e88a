/*
 * One discount attached to a bill, read from JSON. Every field is nullable, so any key the server
 * omits comes through as null. StatementId and Invoice are long, while Id is int.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard
{
    public class Discount
    {
        [JsonProperty("statementId")]
        public long? StatementId { get; set; }

        [JsonProperty("id")]
        public int? Id { get; set; }

        [JsonProperty("invoice")]
        public long? Invoice { get; set; }

        [JsonProperty("recoverableAmount")]
        public decimal? RecoverableAmount { get; set; }

        [JsonProperty("minimumPayableAmount")]
        public decimal? MinimumPayableAmount { get; set; }

        [JsonProperty("lost")]
        public bool? Lost { get; set; }
    }
}
