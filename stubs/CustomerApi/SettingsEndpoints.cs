// Part of the customer web API stand-in: settings, feedback, survey, what's new, tutorial, chat and help.
// On the customer: "notificationSettings" (NotificationSetting[]), "paymentSettings" (PaymentSettings; GET
// api/settings/payment is served with the payments), "mobileNumber" (SMS reminders need one), "feedback" (what was
// sent), "surveys" (each with its "trigger" call, "survey" body, "status" and "answers"), "whatsNew" (features with a
// "seen" flag) and "tutorialSeen".
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class SettingsEndpoints
    {
        // StringConstants.Web.SurveyResponseHeaderUUID: a response with this header carries a survey.
        const string SurveyHeader = "Survey-Response-UUID";

        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            authorised.MapGet("api/settings", (HttpContext context) =>
            {
                var customer = context.Customer();
                return Json(new JsonObject
                {
                    ["notificationSettings"] = NotificationSettings(customer).DeepClone(),
                    ["paymentSettings"] = (customer["paymentSettings"] ?? new JsonObject()).DeepClone()
                });
            });

            authorised.MapPost("api/settings/notifications", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var stored = NotificationSettings(customer);
                var posted = (await context.Request.ReadJson())?["settings"]?.AsArray() ?? new JsonArray();
                var changes = new List<(JsonNode Stored, JsonNode Posted)>();
                foreach (var setting in posted.Where(s => s != null))
                {
                    var current = stored.FirstOrDefault(s => string.Equals((string)s["notificationType"], (string)setting["notificationType"], StringComparison.OrdinalIgnoreCase));
                    if (current == null) return Results.BadRequest();
                    var changed = new[] { "notify", "sendSMS", "sendPushNotification" }.Any(k => Flag(setting, k) != Flag(current, k));
                    if (changed && !Flag(current, "canSetNotification"))
                        return Message("These notifications can't be changed for your accounts.", 409);
                    if (Flag(setting, "sendSMS") && !Flag(current, "sendSMS") && string.IsNullOrEmpty((string)customer["mobileNumber"]))
                        return Message("We need your mobile number to send you text messages. Add it in My settings.", 409);
                    changes.Add((current, setting));
                }
                foreach (var (current, setting) in changes)
                    foreach (var key in new[] { "notify", "sendSMS", "sendPushNotification" })
                        current[key] = Flag(setting, key);
                return Json(new JsonObject { ["settings"] = stored.DeepClone() });
            });

            authorised.MapPost("api/feedback", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var body = await context.Request.ReadJson();
                var accountNumber = body?["accountNumber"]?.ToString();
                if (!customer["accounts"].AsArray().Any(a => a["accountNumber"].ToString() == accountNumber)) return Results.NotFound();
                (customer["feedback"] ??= new JsonArray()).AsArray().Add(new JsonObject
                {
                    ["starRating"] = body["starRating"]?.GetValue<int>() ?? 0,
                    ["feedBack"] = (string)body["feedBack"],
                    ["accountNumber"] = long.Parse(accountNumber)
                });
                return WithSurvey(context, 200);
            });

            // The survey's actions (submit, nothanks, later) post the answers to the url the survey gave.
            authorised.MapPost("api/surveys/{uuid}/{action}", async (HttpContext context, string uuid, string action) =>
            {
                var survey = Surveys(context.Customer()).FirstOrDefault(s => (string)s["uuid"] == uuid);
                var status = action switch { "submit" => "submitted", "nothanks" => "declined", "later" => "later", _ => null };
                if (survey == null || status == null) return Results.NotFound();
                survey["status"] = status;
                if (status == "submitted") survey["answers"] = await context.Request.ReadJson();
                return Results.Ok();
            });

            authorised.MapPatch("api/whatsnew/seen", async (HttpContext context) =>
            {
                var ids = ((await context.Request.ReadJson())?["ids"]?.AsArray() ?? new JsonArray()).Select(i => i.GetValue<int>()).ToList();
                var seen = (context.Customer()["whatsNew"]?.AsArray() ?? new JsonArray())
                    .Where(f => ids.Contains(f["notificationID"].GetValue<int>())).ToList();
                if (seen.Count == 0) return Results.NotFound();
                foreach (var feature in seen) feature["seen"] = true;
                return WithSurvey(context, 202);
            });

            authorised.MapPost("api/whatsnew/tutorial", (HttpContext context) =>
            {
                context.Customer()["tutorialSeen"] = true;
                return WithSurvey(context, 202);
            });
        }

        // A customer who has never changed them has the default settings: reminders by email, outages notified.
        static JsonArray NotificationSettings(JsonObject customer) => (customer["notificationSettings"] ??= new JsonArray(
            new[] { "Reminder", "Outages" }.Select(type => (JsonNode)new JsonObject
            {
                ["canSetNotification"] = true, ["notify"] = true, ["sendSMS"] = false, ["sendPushNotification"] = false, ["notificationType"] = type
            }).ToArray())).AsArray();

        static bool Flag(JsonNode setting, string key) => setting[key]?.GetValue<bool>() == true;

        static IEnumerable<JsonNode> Surveys(JsonObject customer) => customer["surveys"]?.AsArray() ?? Enumerable.Empty<JsonNode>();

        // A survey that the data ties to this call ("trigger": "POST api/feedback") and that is not answered or declined
        // comes with the call's response: the header names it and the body carries it.
        static IResult WithSurvey(HttpContext context, int status)
        {
            var call = $"{context.Request.Method} {context.Request.Path.Value.TrimStart('/')}";
            var survey = Surveys(context.Customer()).FirstOrDefault(s =>
                (string)s["trigger"] == call && ((string)s["status"] == null || (string)s["status"] == "later"));
            if (survey == null) return Results.StatusCode(status);
            survey["status"] = "offered";
            context.Response.Headers[SurveyHeader] = (string)survey["uuid"];
            return Json(new JsonObject { ["survey"] = survey["survey"].DeepClone() }, status);
        }
    }
}
