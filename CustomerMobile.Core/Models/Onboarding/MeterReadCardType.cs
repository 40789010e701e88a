/*
 * Meter read card states; Upload and Selected are aliases for Uploading (1) and Completed (2).
 */
namespace CustomerMobile.Core.Models.Onboarding
{
    public enum MeterReadCardType
    {
        Initial,
        Uploading,
        Completed,
        Upload = Uploading,
        Selected = Completed
    }
}
