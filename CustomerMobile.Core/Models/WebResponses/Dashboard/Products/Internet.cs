/*
 * Models the dashboard's internet data as Newtonsoft.Json shapes: Internet holds a usage summary,
 * while the nested Wireless namespace holds the fuller WirelessBroadband record, its plan-change
 * and top-up options, the reply to a top-up, and the two small bodies sent to request a plan
 * change or a top-up. WirelessBroadband nests most of the others: arrays of WirelessBroadbandTopUp
 * for active and used top-ups, one DataPack on offer, WirelessBroadbandAvailableChangePlan entries
 * and a ChangePlanScreenDisplayMessages block. The types hold no logic, and each member's
 * JsonProperty string, not its C# name, decides which JSON key fills it.
 */
using Newtonsoft.Json;
using System;

namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products
{
	/// <summary>
	/// Every value member is nullable, so a missing or null key leaves null rather than false or
	/// zero, and callers must check HasValue before they compare DataUsed with DataCap.
	/// </summary>
	public class Internet
	{
		[JsonProperty("isUnlimited")]
		public bool? IsUnlimited { get; set; }

		/// <summary>
		/// DataCap is a bare number, and this class has no dataCapUnit key, only the separate
		/// dataCapType string.
		/// </summary>
		[JsonProperty("dataCap")]
		public decimal? DataCap { get; set; }

		[JsonProperty("dataCapType")]
		public string DataCapType { get; set; }

		[JsonProperty("dataUsed")]
		public decimal? DataUsed { get ;set; }

		[JsonProperty("totalAvailable")]
		public decimal? TotalAvailableData {get; set; }

		[JsonProperty("isTopUpAvailable")]
		public bool? IsTopUpAvailable { get; set; }

        [JsonProperty("isChangePlanAvailable")]
        public bool? IsChangePlanAvailable { get; set; }

		[JsonProperty("internetType")]
		public string InternetType { get; set; }

        /// <summary>
        /// The name key fills InternetNameId, so renaming the property keeps the mapping, but
        /// changing the attribute string breaks it.
        /// </summary>
        [JsonProperty("name")]
		public string InternetNameId { get; set; }

        [JsonProperty("consumer")]
		public long? Consumer { get; set; }

		[JsonProperty("internetSubtype")]
		public string InternetSubtype { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("monthlyPrice")]
		public decimal? MonthlyPrice { get; set; }
	}

	/// <summary>
	/// Declared outside the Wireless namespace, yet WirelessBroadband uses it for ActiveTopUps and
	/// UsedTopUps, because code in a nested namespace sees the enclosing one without a using. Each
	/// amount carries its own unit string, so a DataCap of 1 and a DataUsed of 500 are not
	/// comparable as plain numbers until their units are checked.
	/// </summary>
	public class WirelessBroadbandTopUp
    {
        [JsonProperty("dataPackId")]
        public string DataPackID {get; set;}

        [JsonProperty("description")]
        public string Description {get; set;}

        [JsonProperty("isAutoTopUp")]
        public bool? IsAutoTopUp {get;set;}

        [JsonProperty("dataCap")]
        public decimal? DataCap {get; set;}

        [JsonProperty("dataCapUnit")]
        public string DataCapUnit {get; set;}

        [JsonProperty("dataUsed")]
        public decimal? DataUsed {get;set;}

        [JsonProperty("dataUsedUnit")]
        public string DataUsedUnit {get; set;}

        /// <summary>
        /// Newtonsoft parses ISO 8601 date strings into these, and a missing or null key leaves
        /// null.
        /// </summary>
        [JsonProperty("startDate")]
        public DateTime? StartDate {get; set;}

        [JsonProperty("expiryDate")]
        public DateTime? ExpiryDate {get;set;}

        [JsonProperty("chargedAmount")]
        public decimal? ChargedAmount {get;set;}
    }

    namespace Wireless
    {
        /// <summary>
        /// Text blocks for the change-plan screen, filled from WirelessBroadband's
        /// changePlanScreenDisplayMessages key.
        /// </summary>
        public class ChangePlanScreenDisplayMessages
        {
            [JsonProperty("changePeriod")]
            public string ChangePeriod { get; set; }

            [JsonProperty("internetPricing")]
            public string InternetPricing { get; set; }

            [JsonProperty("succesfulRequest")]
            public string SuccesfulRequest { get; set; }

            [JsonProperty("endlessDisclaimer")]
            public string EndlessDisclaimer { get; set; }

        }

        /// <summary>
        /// The top-up offer held in WirelessBroadband.AvailableDataPackForTopUp, and its id key
        /// fills DataPackID.
        /// </summary>
        public class DataPack
        {
            [JsonProperty("id")]
            public string DataPackID {get; set;}

            [JsonProperty("description")]
            public string Description {get; set;}

            [JsonProperty("topUpButtonText")]
            public string TopUpButtonText {get; set;}

            [JsonProperty("topUpModalDisplayMessage")]
            public string TopUpModalDisplayMessage {get; set;}

            [JsonProperty("topUpUrl")]
            public string TopUpURL {get; set;}

            [JsonProperty("topUpModalConfirmationButtonText")]
            public string TopUpModalConfirmationButtonText {get; set;}
        }

        /// <summary>
        /// The reply to a top-up. The StatusCode key is read into the HttpStatusCode enum, so a
        /// numeric 200 becomes HttpStatusCode.OK, and a missing key leaves null.
        /// </summary>
        public class TopUpRequestResponse
        {
            [JsonProperty("StatusCode")]
            public System.Net.HttpStatusCode? StatusCode {get; set;}

            [JsonProperty("orderId")]
            public int? OrderID {get; set;}

            /// <summary>
            /// RemainingTopUps is an int here but a decimal in WirelessBroadband, so copying a
            /// value between them needs a conversion.
            /// </summary>
            [JsonProperty("remainingTopUps")]
            public int? RemainingTopUps {get;set;}

             [JsonProperty("remainingTopUpsDisplayText")]
            public string RemainingTopUpsDisplayText {get; set;}
        }

        /// <summary>
        /// The first three members are public fields, not properties, and Newtonsoft fills fields
        /// that carry JsonProperty the same way it fills properties.
        /// </summary>
        public class WirelessBroadband
        {
             [JsonProperty("remainingTopUpsDisplayText")]
            public string RemainingTopUpsDisplayText;

             /// <summary>
             /// Each alternative plan carries its own ChangePlanRequestUrl. If the key is absent
             /// the array stays null, not empty, so check for null before iterating.
             /// </summary>
             [JsonProperty("otherAvailableServicePlans")]
             public WirelessBroadbandAvailableChangePlan[] OtherAvailableServicePlans;

            [JsonProperty("changePlanScreenDisplayMessages")]
            public ChangePlanScreenDisplayMessages ChangePlanScreenDisplayMessages;

            [JsonProperty("consumer")]
            public long? Consumer {get;set;}

            [JsonProperty("name")]
            public string InternetNameId { get; set; }

            [JsonProperty("serviceId")]
            public long? ServiceID {get;set;}

            [JsonProperty("isChangePlanAvailable")]
            public bool? IsChangePlanAvailable {get;set;}

            [JsonProperty("internetType")]
            public string InternetType {get;set;}

            [JsonProperty("internetSubtype")]
            public string InternetSubtype {get;set;}

            [JsonProperty("description")]
            public string Description {get;set;}

            [JsonProperty("dataUsed")]
            public decimal? DataUsed {get;set;}

            [JsonProperty("dataUsedUnit")]
            public string DataUsedUnit {get;set;}

            [JsonProperty("dataCap")]
            public decimal? DataCap {get;set;}

            [JsonProperty("dataCapUnit")]
            public string DataCapUnit {get;set;}

            [JsonProperty("dataCapDisplayText")]
            public string DataCapDisplayText {get; set;}

            [JsonProperty("isUnlimited")]
            public bool? IsUnlimited {get;set;}

            [JsonProperty("isTopUpAvailable")]
            public bool? IsTopUpAvailable {get;set;}

            [JsonProperty("remainingTopUps")]
            public decimal? RemainingTopUps {get;set;}

            [JsonProperty("productRolloverDate")]
            public DateTime? ProductRollverDate {get;set;}

            /// <summary>
            /// Both arrays use the outer WirelessBroadbandTopUp type, and either one is null when
            /// its key is absent.
            /// </summary>
            [JsonProperty("activeTopUps")]
            public WirelessBroadbandTopUp[] ActiveTopUps {get; set;}

            [JsonProperty("usedTopUps")]
             public WirelessBroadbandTopUp[] UsedTopUps {get; set;}

            [JsonProperty("availableDataPackForTopUp")]
            public DataPack AvailableDataPackForTopUp {get;set;}

            [JsonProperty("nextAvailableTopUpDateDisplayMessage")]
            public string NextAvailableTopUpDateDisplayMessage {get; set;}

            [JsonProperty("topUpSuccessDisplayMessage")]
            public string TopUpSuccessDisplayMessage {get; set;}

            [JsonProperty("topUpAvailabilityDisplayMessage")]
            public string TopUpAvailabilityDisplayMessage {get; set;}

            [JsonProperty("topUpSummaryDisplayText")]
            public string TopUpSummaryDisplayText {get; set;}

            [JsonProperty("monthlyCost")]
            public decimal? MonthlyCost {get; set;}

             [JsonProperty("isEndless")]
            public bool? IsEndless {get;set;}
        }

        /// <summary>
        /// An entry in OtherAvailableServicePlans, whose id key becomes ChangePlanID.
        /// </summary>
        public class WirelessBroadbandAvailableChangePlan
        {
            [JsonProperty("id")]
            public string ChangePlanID {get; set;}

            [JsonProperty("description")]
            public string Description {get; set;}

            [JsonProperty("monthlyCost")]
            public decimal? MonthlyCost {get; set;}

            [JsonProperty("changePlanRequestUrl")]
            public string ChangePlanRequestUrl {get; set;}
        }

        /// <summary>
        /// The body of a plan-change request, which serializes to a single productId key.
        /// </summary>
        public class WirelessBroadbandChangePlanRequest
        {
            [JsonProperty("productId")]
            public string ProductId { get; set; }
        }

          /// <summary>
          /// The body of a top-up request. Its key is datapackId with a lower-case p, unlike the
          /// dataPackId read in WirelessBroadbandTopUp, so the two attributes cannot be swapped for
          /// each other.
          /// </summary>
          public class WirelessBroadbandTopUpRequest
        {
            [JsonProperty("datapackId")]
            public string DataPackId {get; set;}
        }
    }
}
