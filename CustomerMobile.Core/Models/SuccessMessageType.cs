/*
 * Kinds of success message; TopUpStandard is an alias for WirelessBroadbandAndroid (2), so both
 * names map to one value.
 */
namespace CustomerMobile.Core.Models
{
    public enum SuccessMessageType
    {
        General,
        OrderTracking,
        WirelessBroadbandAndroid,
        Addon,
        DirectDebit,
        CreditCard,
        TextOnly,
        Modal,
        Push,
        TopUpStandard = WirelessBroadbandAndroid
    }
}
