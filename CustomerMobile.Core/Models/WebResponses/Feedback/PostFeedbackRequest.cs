/*
 * A feedback request body with a star rating, free text under the key feedBack, and an account
 * number held as a long.
 */
using Newtonsoft.Json;

namespace CustomerMobile.Core.Models.WebResponses.Feedback
{
    public class PostFeedbackRequest
    {
        [JsonProperty("starRating")]
        public int StarRating { get; set; }
        [JsonProperty("feedBack")]
        public string FeedBack { get; set; }
        [JsonProperty("accountNumber")]
        public long AccountNumber { get; set; }
    }
}
