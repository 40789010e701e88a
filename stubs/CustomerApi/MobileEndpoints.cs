// Part of the customer web API stand-in: the mobile plan.
// Each account may hold "mobileServices": the plan of a mobile service as the app reads it (managePlan, a ManagePlanResponse),
// the add-ons it offers (addons, a MobileAddonsResponse) and the plans it can change to (changePlan, a ChangePlanResponse).
// Where the service's rules refuse, the answer is 409 with {"message": ...}, as the app's ConflictApiResponse reads it.
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class MobileEndpoints
    {
        static readonly string[] AddonKinds = { "data", "voice", "roaming", "hotspot", "speedboost" };

        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            authorised.MapGet("api/mobile/{consumer}/{sortOrder}", (HttpContext context, string consumer, string sortOrder) =>
            {
                var service = Services(context).FirstOrDefault(s =>
                    s["managePlan"]["consumerNumber"].ToString() == consumer && s["sortOrder"].ToString() == sortOrder);
                return service == null ? Results.NotFound() : Json(service["managePlan"]);
            });

            authorised.MapPut("api/mobile/{consumer}/nickname/{nickname}", (HttpContext context, string consumer, string nickname) =>
            {
                // The route value keeps "%2F" escaped but not "%25": the nickname is read whole from the address as sent.
                nickname = Uri.UnescapeDataString(context.Features.Get<Microsoft.AspNetCore.Http.Features.IHttpRequestFeature>().RawTarget.Split('/').Last());
                var service = Services(context).FirstOrDefault(s => s["managePlan"]["consumerNumber"].ToString() == consumer);
                if (service == null) return Results.NotFound();
                if (string.IsNullOrWhiteSpace(nickname)) return Results.BadRequest();
                service["managePlan"]["nickName"] = nickname;
                service["managePlan"]["isNickNameSet"] = true;
                foreach (var mobile in DashboardMobiles(context).Where(m => m["consumer"].ToString() == consumer))
                    mobile["name"] = nickname;
                return Json(new JsonObject { ["nicknameUpdated"] = true });
            });

            authorised.MapGet("api/mobile/{serviceId}/{consumer}/addons", (HttpContext context, string serviceId, string consumer) =>
            {
                var service = Service(context, serviceId, consumer);
                return service == null ? Results.NotFound() : Json(service["addons"]);
            });

            // Buys the add-on pack with the given Id, if the service offers it; it then shows among the plan's add-ons.
            authorised.MapPut("api/mobile/addons", async (HttpContext context) =>
            {
                var body = await context.Request.ReadJson();
                var service = Service(context, (string)body?["ServiceId"], (string)body?["ConsumerNumber"]);
                if (service == null) return Results.NotFound();
                var id = (string)body["Id"];
                var kind = AddonKinds.FirstOrDefault(k => Packs(service["addons"][k]).Any(p => (string)p["packCode"] == id));
                if (kind == null) return Message("This add-on is no longer available for your plan.", 409);
                var pack = Packs(service["addons"][kind]).First(p => (string)p["packCode"] == id);
                var addOn = service["managePlan"]["addOn"].AsObject();
                if (kind == "hotspot")
                {
                    addOn["hotspot"] = new JsonObject
                    {
                        ["packCode"] = id,
                        ["packTitle"] = (string)pack["packTitle"],
                        ["isAutoRenewOn"] = true,
                        ["dropDownTitle"] = "Recurring hotspot",
                        ["description"] = (string)pack["description"],
                        ["autoRenewText"] = "Renews every month",
                        ["modalSwitchText"] = "Cancel your recurring hotspot? It stays until your plan renews."
                    };
                }
                else
                {
                    var list = kind == "speedboost" ? "speedBoost" : kind;
                    (addOn[list] ??= new JsonArray()).AsArray().Add(new JsonObject
                    {
                        ["packCode"] = id,
                        ["packTitle"] = (string)pack["packTitle"],
                        ["usedText"] = "Not used yet",
                        ["packDescription"] = (string)pack["description"],
                        ["validToText"] = "Valid until your plan renews",
                        ["footerHtml"] = null,
                        ["isFooterLink"] = false,
                        ["usageBuckets"] = new JsonArray()
                    });
                }
                addOn["hasAddons"] = true;
                return Results.Ok();
            });

            // Turns the data or roaming auto allowance (the one whose packCode is Id) on or off.
            authorised.MapPut("api/mobile/autoallowance", async (HttpContext context, bool enabled) =>
            {
                var body = await context.Request.ReadJson();
                var service = Service(context, (string)body?["ServiceId"], (string)body?["ConsumerNumber"]);
                var autoAllowance = service?["managePlan"]["autoAllowance"];
                if (autoAllowance == null) return Results.NotFound();
                var allowance = new[] { autoAllowance["data"], autoAllowance["roaming"] }
                    .FirstOrDefault(a => a != null && (string)a["packCode"] == (string)body["Id"]);
                if (allowance == null) return Message("This auto allowance is not available for your plan.", 409);
                if (!enabled && allowance["isAutoAllowanceInUse"]?.GetValue<bool>() == true)
                    return Message("Your auto allowance is in use this month, so it can only be turned off after your plan renews.", 409);
                allowance["isActive"] = enabled;
                return Results.Ok();
            });

            // Stops the recurring hotspot (the one whose packCode is Id) from renewing.
            authorised.MapDelete("api/mobile/hotspot/recurring", async (HttpContext context) =>
            {
                var body = await context.Request.ReadJson();
                var service = Service(context, (string)body?["ServiceId"], (string)body?["ConsumerNumber"]);
                if (service == null) return Results.NotFound();
                var hotspot = service["managePlan"]["addOn"]?["hotspot"];
                if (hotspot == null || (string)hotspot["packCode"] != (string)body["Id"] || hotspot["isAutoRenewOn"]?.GetValue<bool>() != true)
                    return Message("Your hotspot is not set to renew.", 409);
                hotspot["isAutoRenewOn"] = false;
                hotspot["autoRenewText"] = "Ends when your plan renews";
                return Results.Ok();
            });

            authorised.MapGet("api/mobile/{serviceId}/{consumer}/plans", (HttpContext context, string serviceId, string consumer) =>
            {
                var service = Service(context, serviceId, consumer);
                return service == null ? Results.NotFound() : Json(service["changePlan"]);
            });

            // Changes the plan: the chosen option becomes the current plan and the plan's details.
            authorised.MapPut("api/mobile/{serviceId}/{consumer}/plans/{planCode}", (HttpContext context, string serviceId, string consumer, string planCode) =>
            {
                var service = Service(context, serviceId, consumer);
                if (service == null) return Results.NotFound();
                var options = service["changePlan"]["options"].AsArray();
                var option = options.FirstOrDefault(o => (string)o["planCode"] == planCode);
                if (option == null) return Message("This plan is no longer available.", 409);
                if (option["isCurrentPlan"].GetValue<bool>()) return Message("This is already your plan.", 409);
                foreach (var o in options) o["isCurrentPlan"] = o == option;
                var planDetail = service["managePlan"]["planDetail"];
                planDetail["planName"] = (string)option["planName"];
                planDetail["planPriceDetail"] = (string)option["priceDescription"];
                planDetail["data"] = (string)option["dataCapDescription"];
                planDetail["calls"] = (string)option["minsCapDescription"];
                planDetail["text"] = (string)option["textCapDescription"];
                return Results.Ok();
            });
        }

        static IEnumerable<JsonNode> Services(HttpContext context) =>
            context.Accounts().SelectMany(a => a["mobileServices"]?.AsArray() ?? new JsonArray());

        static IEnumerable<JsonNode> DashboardMobiles(HttpContext context) =>
            context.Accounts().SelectMany(a => a["dashboard"]?["products"]?["mobile"]?.AsArray() ?? new JsonArray());

        static JsonNode Service(HttpContext context, string serviceId, string consumer) =>
            Services(context).FirstOrDefault(s =>
                s["managePlan"]["serviceId"].ToString() == serviceId && s["managePlan"]["consumerNumber"].ToString() == consumer);

        static IEnumerable<JsonNode> Packs(JsonNode addon) => addon?["availablePacks"]?.AsArray() ?? new JsonArray();
    }
}
