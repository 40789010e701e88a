/*
 * Keys for localised text. Each constant's value is spelled exactly like its name, so callers pass
 * a compile-time key rather than a literal string.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
    /// <summary>
    /// Because these are const, their values are copied into calling code at compile time. Changing
    /// a value changes the key that callers look up, while the name they write stays the same.
    /// </summary>
    public static class LocalizableStrings
    {
        public const string ActiveTopUpSectionTitle = "ActiveTopUpSectionTitle";
        public const string AlertCancelButtonText = "AlertCancelButtonText";
        public const string AlertOkText = "AlertOkText";
        public const string ChangePlanButton = "ChangePlanButton";
        public const string DataResetDate = "DataResetDate";
        public const string GeneralAPIErrorMessage = "GeneralAPIErrorMessage";
        public const string NoActiveTopUp = "NoActiveTopUp";
        public const string NoUsedTopUp = "NoUsedTopUp";
        public const string TopUpExpiryDate = "TopUpExpiryDate";
        public const string TopUpSummaryPageTitle = "TopUpSummaryPageTitle";
        public const string TopUpUsed = "TopUpUsed";
        public const string UsedFromUnlimited = "UsedFromUnlimited";
        public const string UsedTopUpSectionTitle = "UsedTopUpSectionTitle";
        public const string ViewSummaryButton = "ViewSummaryButton";
    }
}
