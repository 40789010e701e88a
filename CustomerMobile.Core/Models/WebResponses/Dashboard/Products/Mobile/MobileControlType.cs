/*
 * Mobile control kinds; Data and Voice are aliases for DATA (0) and MINUTES (1).
 */
namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public enum MobileControlType
    {
        DATA,
        MINUTES,
        TEXT,
        Data = DATA,
        Voice = MINUTES
    }
}
