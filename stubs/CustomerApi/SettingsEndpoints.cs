// Part of the customer web API stand-in: settings, feedback, survey, what's new, tutorial, chat and help.
namespace CustomerApi
{
    public static class SettingsEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
