// Part of the customer web API stand-in: the dashboard, accounts and bills.
namespace CustomerApi
{
    public static class DashboardEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
