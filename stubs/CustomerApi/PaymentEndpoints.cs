// Part of the customer web API stand-in: payments, cards, bank details, direct debit and Smooth Pay.
namespace CustomerApi
{
    public static class PaymentEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
        }
    }
}
