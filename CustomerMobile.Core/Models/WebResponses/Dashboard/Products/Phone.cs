/*
 * Declares no members, so a phone payload keeps nothing on this type.
 */
using Newtonsoft.Json;


namespace CustomerMobile.Core.Models.WebResponses.Dashboard.Products
{
    public class Phone
    {
    }
}
