// Part of the customer web API stand-in: track your order, change date, confirm details and meter reads.
namespace CustomerApi
{
    public static class OnboardingEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
