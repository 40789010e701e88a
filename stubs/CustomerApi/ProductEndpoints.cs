// Part of the customer web API stand-in: internet, wireless broadband and bottled gas.
// The products themselves are in the account's "dashboard"; what they can be changed to is beside it on the account:
// "internetOptions" (top-up packs, the packs whose top-up is queued rather than applied at once, and the plans),
// "wirelessPlans" (the data packs and plans of a wireless broadband service) and "lpgOptions" (the bottle quantities).
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class ProductEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            authorised.MapGet("api/accounts/{accountNumber}/internet/{name}/topuppacks", (HttpContext context, string accountNumber, string name) =>
            {
                var options = InternetOptions(Account(context, accountNumber), o => (string)o["name"] == name);
                return options == null ? Results.NotFound() : Json(new JsonObject { ["availPacks"] = options["topUpPacks"].DeepClone() });
            });

            // A top-up adds its pack's data to the service and answers with the updated service (200), or, for a pack
            // whose top-up is queued, records it and answers 202.
            authorised.MapPost("api/accounts/{accountNumber}/internet/topup", async (HttpContext context, string accountNumber) =>
            {
                var body = await context.Request.ReadJson();
                var account = Account(context, accountNumber);
                var name = (string)body?["internetServiceAccountName"];
                var options = InternetOptions(account, o => (string)o["name"] == name);
                var pack = options?["topUpPacks"].AsArray().FirstOrDefault(p => (string)p["packId"] == body["packId"]?.ToString());
                if (pack == null) return Results.NotFound();
                if (options["queuedPackIds"]?.AsArray().Any(id => (string)id == (string)pack["packId"]) == true)
                {
                    options["pendingTopUps"].AsArray().Add(pack.DeepClone());
                    return Results.StatusCode(202);
                }
                var internet = Products(account, "internet").First(i => (string)i["name"] == name);
                internet["totalAvailable"] = internet["totalAvailable"].GetValue<decimal>() + pack["packSize"].GetValue<decimal>();
                return Json(internet);
            });

            authorised.MapGet("api/accounts/{accountNumber}/internet/{consumer}/plans", (HttpContext context, string accountNumber, string consumer) =>
            {
                var options = InternetOptions(Account(context, accountNumber), o => ConsumerOf(context, accountNumber, o) == consumer);
                return options == null ? Results.NotFound() : Json(options["plans"]);
            });

            // Changes the internet plan: the chosen plan becomes the selected one and the service's description and price.
            authorised.MapMethods("api/accounts/{accountNumber}/internet/{consumer}/plans/{planId}", new[] { "PATCH" }, (HttpContext context, string accountNumber, string consumer, string planId) =>
            {
                var account = Account(context, accountNumber);
                var options = InternetOptions(account, o => ConsumerOf(context, accountNumber, o) == consumer);
                var plan = options?["plans"].AsArray().FirstOrDefault(p => p["planId"].ToString() == planId);
                if (plan == null) return Results.NotFound();
                foreach (var p in options["plans"].AsArray()) p["selected"] = p == plan;
                var internet = Products(account, "internet").First(i => i["consumer"].ToString() == consumer);
                internet["description"] = (string)plan["description"];
                internet["monthlyPrice"] = plan["price"].DeepClone();
                return Results.Ok();
            });

            // A wireless broadband top-up (while top-ups remain) becomes an active top-up and uses up one of the month's top-ups.
            authorised.MapPost("api/accounts/{accountNumber}/wireless/{consumer}/topup", async (HttpContext context, string accountNumber, string consumer) =>
            {
                var body = await context.Request.ReadJson();
                var account = Account(context, accountNumber);
                var (broadband, plans) = Wireless(account, consumer);
                var pack = plans?["dataPacks"].AsArray().FirstOrDefault(p => (string)p["id"] == (string)body?["datapackId"]);
                if (pack == null) return Results.NotFound();
                var remaining = broadband["remainingTopUps"].GetValue<int>();
                if (remaining <= 0 || broadband["isTopUpAvailable"]?.GetValue<bool>() != true)
                    return Message((string)broadband["nextAvailableTopUpDateDisplayMessage"], 409);
                remaining--;
                broadband["remainingTopUps"] = remaining;
                broadband["isTopUpAvailable"] = remaining > 0;
                broadband["remainingTopUpsDisplayText"] = remaining == 1 ? "1 top-up left this month" : $"{remaining} top-ups left this month";
                broadband["activeTopUps"].AsArray().Add(new JsonObject
                {
                    ["dataPackId"] = (string)pack["id"],
                    ["description"] = (string)pack["description"],
                    ["isAutoTopUp"] = false,
                    ["dataCap"] = pack["dataCap"].DeepClone(),
                    ["dataCapUnit"] = (string)pack["dataCapUnit"],
                    ["dataUsed"] = 0,
                    ["dataUsedUnit"] = (string)pack["dataCapUnit"],
                    ["startDate"] = DateTime.UtcNow,
                    ["expiryDate"] = broadband["productRolloverDate"]?.DeepClone(),
                    ["chargedAmount"] = pack["chargedAmount"].DeepClone()
                });
                var orders = account["wirelessOrders"] ??= new JsonArray();
                orders.AsArray().Add(new JsonObject { ["consumer"] = consumer, ["datapackId"] = (string)pack["id"] });
                return Json(new JsonObject
                {
                    ["orderId"] = orders.AsArray().Count,
                    ["remainingTopUps"] = remaining,
                    ["remainingTopUpsDisplayText"] = (string)broadband["remainingTopUpsDisplayText"]
                });
            });

            // Changes the wireless broadband plan to the product given: it becomes the current plan, the others the plans on offer.
            authorised.MapPost("api/accounts/{accountNumber}/wireless/{consumer}/plans", async (HttpContext context, string accountNumber, string consumer) =>
            {
                var body = await context.Request.ReadJson();
                var (broadband, plans) = Wireless(Account(context, accountNumber), consumer);
                var productId = (string)body?["productId"];
                var plan = plans?["plans"].AsArray().FirstOrDefault(p => (string)p["id"] == productId);
                if (plan == null) return Results.NotFound();
                if ((string)plans["current"] == productId) return Message("This is already your plan.", 409);
                var url = (string)broadband["otherAvailableServicePlans"][0]["changePlanRequestUrl"];
                plans["current"] = productId;
                broadband["description"] = (string)plan["description"];
                broadband["monthlyCost"] = plan["monthlyCost"].DeepClone();
                broadband["otherAvailableServicePlans"] = new JsonArray(plans["plans"].AsArray().Where(p => (string)p["id"] != productId)
                    .Select(p => (JsonNode)new JsonObject
                    {
                        ["id"] = (string)p["id"],
                        ["description"] = (string)p["description"],
                        ["monthlyCost"] = p["monthlyCost"].DeepClone(),
                        ["changePlanRequestUrl"] = url
                    }).ToArray());
                return Results.Ok();
            });

            authorised.MapGet("api/lpg/{consumer}/topuppacks", (HttpContext context, string consumer) =>
            {
                var options = context.Accounts().SelectMany(a => a["lpgOptions"]?.AsArray() ?? new JsonArray())
                    .FirstOrDefault(o => o["consumer"].ToString() == consumer);
                return options == null ? Results.NotFound() : Json(options["options"]);
            });

            // An order of LPG bottles (in a quantity on offer) is recorded and becomes the bottled gas's last order.
            authorised.MapPost("api/lpg/orders", async (HttpContext context) =>
            {
                var body = await context.Request.ReadJson();
                var account = Account(context, body?["account"]?.ToString());
                var consumer = body?["consumer"]?.ToString();
                var options = account?["lpgOptions"]?.AsArray().FirstOrDefault(o => o["consumer"].ToString() == consumer);
                var quantity = body?["quantity"]?.GetValue<int>();
                if (options == null) return Results.NotFound();
                if (!options["options"].AsArray().Any(o => o["quantity"].GetValue<int>() == quantity))
                    return Json(new JsonObject { ["sucessful"] = false, ["message"] = "This quantity cannot be ordered." }, 409);
                var bottledGas = Products(account, "bottledGas").First(b => b["consumer"].ToString() == consumer);
                bottledGas["quantity"] = quantity;
                bottledGas["dateLastOrdered"] = DateTime.UtcNow;
                (account["lpgOrders"] ??= new JsonArray()).AsArray().Add(body.DeepClone());
                return Json(new JsonObject { ["sucessful"] = true, ["message"] = "Your order has been placed." });
            });
        }

        static JsonNode Account(HttpContext context, string accountNumber) =>
            context.Accounts().FirstOrDefault(a => a["accountNumber"].ToString() == accountNumber);

        static IEnumerable<JsonNode> Products(JsonNode account, string kind) =>
            account["dashboard"]["products"][kind]?.AsArray() ?? new JsonArray();

        static JsonNode InternetOptions(JsonNode account, Func<JsonNode, bool> match) =>
            account?["internetOptions"]?.AsArray().FirstOrDefault(match);

        // The consumer number of the internet service that these options belong to.
        static string ConsumerOf(HttpContext context, string accountNumber, JsonNode options) =>
            Products(Account(context, accountNumber), "internet").FirstOrDefault(i => (string)i["name"] == (string)options["name"])?["consumer"]?.ToString();

        static (JsonNode Broadband, JsonNode Plans) Wireless(JsonNode account, string consumer) =>
            account == null ? (null, null)
                : (Products(account, "wirelessBroadband").FirstOrDefault(w => w["consumer"].ToString() == consumer),
                   account["wirelessPlans"]?.AsArray().FirstOrDefault(w => w["consumer"].ToString() == consumer));
    }
}
