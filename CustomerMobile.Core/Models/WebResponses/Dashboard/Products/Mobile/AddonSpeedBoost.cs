/*
 * Gives speed-boost entries a type of their own while reading exactly the keys of AddonDataPack.
 */
namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile
{
    public class AddonSpeedBoost : AddonDataPack
    {
    }
}
