// Part of the customer web API stand-in: maintenance and faults, the message centre and push notifications.
namespace CustomerApi
{
    public static class MessagesEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
