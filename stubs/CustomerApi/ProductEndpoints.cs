// Part of the customer web API stand-in: internet, wireless broadband and bottled gas.
namespace CustomerApi
{
    public static class ProductEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
