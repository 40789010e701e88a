// Part of the customer web API stand-in: the mobile plan.
namespace CustomerApi
{
    public static class MobileEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
