// Part of the customer web API stand-in: maintenance and faults, the message centre and push notifications.
// Data: the customer's "messages" (the Core's Message model, plus "received": whether the app has been told of it, which
// the badge counts), each account's "plannedMaintenance" (PlannedMaintenanceResponse[]), and the top-level "faults"
// (CurrentFaultsResponse, each with its "details": FaultDetailsResponse[]). The push-notification token calls are in
// AuthenticationEndpoints.
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class MessagesEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            var store = server.Store;

            authorised.MapGet("api/messages/summary", (HttpContext context) => Json(Summary(context.Customer())));

            authorised.MapGet("api/messages", (HttpContext context) =>
                Json(new JsonArray(Messages(context.Customer()).OrderByDescending(m => (string)m["dateSent"]).Select(m => m.DeepClone()).ToArray())));

            authorised.MapDelete("api/messages/{id:long}", (HttpContext context, long id) =>
            {
                var message = Message(context.Customer(), id);
                if (message == null) return Results.NotFound();
                Messages(context.Customer()).Remove(message);
                return Results.Ok();
            });

            authorised.MapPatch("api/messages/{id:long}/read", (HttpContext context, long id) =>
            {
                var message = Message(context.Customer(), id);
                if (message == null) return Results.NotFound();
                message["read"] = true;
                return Results.Ok();
            });

            // The app has shown the list up to the newest message: those are no longer new for the badge.
            authorised.MapPatch("api/messages/received/{newestId:long}", (HttpContext context, long newestId) =>
            {
                foreach (var message in Messages(context.Customer()).Where(m => Id(m) <= newestId))
                    message["received"] = true;
                return Results.Ok();
            });

            authorised.MapGet("api/accounts/{accountNumber}/maintenance", (HttpContext context, string accountNumber) =>
            {
                var account = context.Customer()["accounts"].AsArray().FirstOrDefault(a => a["accountNumber"].ToString() == accountNumber);
                return account == null ? Results.NotFound() : Json(account["plannedMaintenance"]?.DeepClone() ?? new JsonArray());
            });

            authorised.MapGet("api/faults", () =>
            {
                var faults = Faults(store).Select(f =>
                {
                    var fault = f.DeepClone().AsObject();
                    fault.Remove("details");
                    return (JsonNode)fault;
                });
                return Json(new JsonArray(faults.ToArray()));
            });

            authorised.MapGet("api/faults/{locationReference}", (string locationReference) =>
            {
                var fault = Faults(store).FirstOrDefault(f => (string)f["locationReference"] == locationReference);
                return fault == null ? Results.NotFound() : Json(fault["details"]?.DeepClone() ?? new JsonArray());
            });
        }

        /// <summary>The MessageSummary of the customer's messages (also given with the products).</summary>
        public static JsonObject Summary(JsonObject customer)
        {
            var messages = Messages(customer);
            var unreceived = messages.Where(m => m["received"]?.GetValue<bool>() != true).ToList();
            return new JsonObject
            {
                ["messagesUnread"] = messages.Count(m => m["read"]?.GetValue<bool>() != true),
                ["unreceivedHighPriorityMessages"] = unreceived.Count(m => (string)m["priority"] == "High"),
                ["unreceivedLowPriorityMessages"] = unreceived.Count(m => (string)m["priority"] != "High")
            };
        }

        static JsonArray Messages(JsonObject customer) => (customer["messages"] ??= new JsonArray()).AsArray();

        static JsonNode Message(JsonObject customer, long id) => Messages(customer).FirstOrDefault(m => Id(m) == id);

        static long Id(JsonNode message) => long.Parse(message["id"].ToJsonString());

        static IEnumerable<JsonNode> Faults(Store store) => store.Data["faults"]?.AsArray() ?? new JsonArray();
    }
}
