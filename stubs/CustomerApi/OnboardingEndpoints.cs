// Part of the customer web API stand-in: track your order, change date, confirm details and meter reads.
// An onboarding customer's "orders" hold, per order, its tracking (the TrackYourOrder web model: header, items = steps,
// footer, products), its installation date and the days with free morning/afternoon slots, the details to confirm and
// its meters. The dashboard's "tracking" (addresses with each order's current step) is rebuilt from the orders whenever
// a call changes them. The actions' URLs are API paths relative to the base URL.
using System.Globalization;
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class OnboardingEndpoints
    {
        // The step actions the customer must do before the order can go on (a changed date is optional).
        static readonly string[] RequiredActions = { "Confirmation", "MeterRead" };

        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            var store = server.Store;

            // Every order at an address (TrackYourOrder[]).
            authorised.MapGet("api/tracking", (HttpContext context, string address) =>
            {
                var orders = Orders(context.Customer()).Where(o => (string)o["locationId"] == address).ToArray();
                return orders.Length == 0 ? Results.NotFound() : Json(new JsonArray(orders.Select(o => o["tracking"].DeepClone()).ToArray()));
            });

            // Change date: the month(s) with a free slot, every day of them, and the current date (AvailableDatesWebResponse).
            authorised.MapGet("api/orders/{orderId}/dates", (HttpContext context, string orderId) =>
            {
                var order = Order(context.Customer(), orderId);
                var installation = order?["installation"];
                if (installation == null) return Results.NotFound();
                if (installation["changeLockedMessage"] != null) return Message((string)installation["changeLockedMessage"], 502);

                var free = order["availability"].AsArray().ToDictionary(d => (string)d["date"]);
                var months = free.Keys.Select(d => d.Substring(0, 7)).Distinct().OrderBy(m => m).ToArray();
                var dates = new JsonArray();
                foreach (var month in months)
                {
                    var first = DateTime.ParseExact(month + "-01", "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    for (var day = first; day.Month == first.Month; day = day.AddDays(1))
                    {
                        free.TryGetValue(day.ToString("yyyy-MM-dd"), out var slots);
                        dates.Add(new JsonObject
                        {
                            ["dateId"] = long.Parse(day.ToString("yyyyMMdd")),
                            ["date"] = day.ToString("yyyy-MM-dd'T'00:00:00'Z'"),
                            ["slots"] = new JsonArray(Slot("Morning", slots?["am"]?.GetValue<bool>() == true), Slot("Afternoon", slots?["pm"]?.GetValue<bool>() == true))
                        });
                    }
                }
                return Json(new JsonObject
                {
                    ["heading"] = "Change installation date",
                    ["subHeading"] = "Your current date",
                    ["description"] = Booking(installation),
                    ["changeDateUrl"] = $"api/orders/{orderId}/date",
                    ["submitButtonTitle"] = "Change date",
                    ["selectNewDateTitle"] = "Select a new date",
                    ["selectTimeTitle"] = "Select a time",
                    ["confirmation"] = new JsonObject
                    {
                        ["title"] = "Before you change",
                        ["description"] = "Someone aged 18 or over needs to be home for the installation.",
                        ["confirmationItems"] = new JsonArray(new JsonObject { ["title"] = "Address", ["value"] = (string)order["location"] }),
                        ["footer"] = "<p>Need help? Call us on <a href=\"tel:0800000000\">0800 000 000</a>.</p>",
                        ["isCheckBoxRequired"] = true
                    },
                    ["defaultSlots"] = new JsonArray(Slot("Morning", true), Slot("Afternoon", true)),
                    ["dates"] = dates,
                    ["focusDate"] = (string)installation["date"] + "T00:00:00Z"
                });
            });

            // The chosen day and slot (1 morning, 2 afternoon) become the order's installation date (ConfirmationDetailsWebResponse).
            authorised.MapMethods("api/orders/{orderId}/date", new[] { "PATCH" }, async (HttpContext context, string orderId) =>
            {
                var customer = context.Customer();
                var order = Order(customer, orderId);
                var installation = order?["installation"];
                if (installation == null) return Results.NotFound();
                var body = await context.Request.ReadJson();
                var dateId = body?["dateId"]?.GetValue<long>().ToString();
                var slot = body?["slotType"]?.GetValue<int>() switch { 1 => "am", 2 => "pm", _ => null };
                var day = order["availability"].AsArray().FirstOrDefault(d => ((string)d["date"]).Replace("-", "") == dateId);
                if (slot == null) return Results.BadRequest();
                if (day?[slot]?.GetValue<bool>() != true)
                    return Message("Sorry, that time has just been booked. Please choose another time.", 502);

                // The old slot is free again; the new one is taken.
                var old = order["availability"].AsArray().FirstOrDefault(d => (string)d["date"] == (string)installation["date"]);
                if (old != null) old[((string)installation["slot"]).ToLowerInvariant()] = true;
                day[slot] = false;
                installation["dateId"] = long.Parse(dateId);
                installation["date"] = (string)day["date"];
                installation["slot"] = slot.ToUpperInvariant();

                var step = Step(order, "installation");
                if (step != null)
                {
                    step["header"]["subTitle"] = Booking(installation);
                    step["content"]["trackingDescription"] = $"Your installation is booked for {Booking(installation)}.";
                }
                RefreshDashboards(customer);
                return Json(new JsonObject
                {
                    ["title"] = "Date changed",
                    ["content"] = $"<p>Your installation is now booked for {Booking(installation)}.</p>",
                    ["isConfirmationRequired"] = false,
                    ["confirmationMessage"] = "We've sent you an email with the new date.",
                    ["footer"] = "<p>Need help? Call us on <a href=\"tel:0800000000\">0800 000 000</a>.</p>",
                    ["attributes"] = new JsonArray(
                        new JsonObject { ["title"] = "Date", ["value"] = Day(installation) },
                        new JsonObject { ["title"] = "Time", ["value"] = (string)installation["slot"] == "AM" ? "8am - 12pm" : "12pm - 5pm" }),
                    ["actions"] = new JsonArray()
                });
            });

            // The details the customer confirms (ConfirmationDetailsWebResponse), with the action that confirms them.
            authorised.MapGet("api/orders/{orderId}/confirmation", (HttpContext context, string orderId) =>
            {
                var order = Order(context.Customer(), orderId);
                if (order?["confirmation"] == null) return Results.NotFound();
                var details = order["confirmation"].DeepClone();
                details["isConfirmationRequired"] = order["confirmed"]?.GetValue<bool>() != true;
                details["actions"] = new JsonArray(new JsonObject
                {
                    ["type"] = "Confirmation",
                    ["text"] = "Confirm",
                    ["payloadMethodUrl"] = $"api/orders/{orderId}/confirmation"
                });
                return Json(details);
            });

            // Confirms the order: its confirm step is done and the next step starts (ConfirmationWebResponse).
            authorised.MapMethods("api/orders/{orderId}/confirmation", new[] { "PATCH" }, (HttpContext context, string orderId) =>
            {
                var customer = context.Customer();
                var order = Order(customer, orderId);
                if (order?["confirmation"] == null) return Results.NotFound();
                if (order["confirmed"]?.GetValue<bool>() == true)
                    return Json(new JsonObject { ["confirmed"] = false, ["message"] = "Your order details have already been confirmed." });
                order["confirmed"] = true;
                CompleteStep(order, "confirm");
                RefreshDashboards(customer);
                return Json(new JsonObject { ["confirmed"] = true, ["message"] = "Thanks! Your order details are confirmed." });
            });

            // The meters to photograph, each with the URL its photo is uploaded to (MeterReadsWebResponse).
            authorised.MapGet("api/orders/{orderId}/meterreads", (HttpContext context, string orderId) =>
            {
                var order = Order(context.Customer(), orderId);
                if (order?["meters"] == null) return Results.NotFound();
                if (order["meterReads"] != null)
                    return Message("We already have your meter reads for this order. Thanks!", 502);
                var request = context.Request;
                return Json(new JsonObject
                {
                    ["title"] = "Meter reads",
                    ["subTitle"] = "<p>Take a clear photo of each meter so we can read it.</p>",
                    ["address"] = (string)order["location"],
                    ["buttonUrl"] = $"api/orders/{orderId}/meterreads",
                    ["buttonText"] = "Send photos",
                    ["confirmationTitle"] = "Thanks for your photos",
                    ["confirmationText"] = "We'll read your meters from them and let you know if we need anything else.",
                    ["meterByPhotos"] = new JsonArray(order["meters"].AsArray().Select(m => (JsonNode)new JsonObject
                    {
                        ["title"] = (string)m["title"],
                        ["meterSerialNo"] = (string)m["meterSerialNo"],
                        ["uploadUrl"] = $"{request.Scheme}://{request.Host}/api/uploads/{m["fileName"]}",
                        ["fileName"] = (string)m["fileName"]
                    }).ToArray())
                });
            });

            // The reads are each meter's uploaded photo; the meter read step is done.
            authorised.MapPost("api/orders/{orderId}/meterreads", async (HttpContext context, string orderId) =>
            {
                var customer = context.Customer();
                var order = Order(customer, orderId);
                if (order?["meters"] == null) return Results.NotFound();
                var body = await context.Request.ReadJson();
                var files = body?["serialNumberAndFileNames"]?.AsObject();
                var uploads = store.Data["uploads"]?.AsObject();
                var meters = order["meters"].AsArray();
                if (order["meterReads"] != null || files == null || meters.Any(m =>
                        (string)files[(string)m["meterSerialNo"]] != (string)m["fileName"] || uploads?[(string)m["fileName"]] == null))
                    return Results.BadRequest();
                order["meterReads"] = new JsonArray(meters.Select(m => (JsonNode)new JsonObject
                {
                    ["meterSerialNo"] = (string)m["meterSerialNo"],
                    ["fileName"] = (string)m["fileName"],
                    ["submitted"] = DateTime.UtcNow.ToString("o")
                }).ToArray());
                CompleteStep(order, "meterread");
                RefreshDashboards(customer);
                return Results.Ok();
            });

            // The photo upload (as a blob store takes it): only to a meter's upload URL, and only while its reads are awaited.
            open.MapPut("api/uploads/{name}", async (HttpRequest request, string name) =>
            {
                var order = store.Customers.SelectMany(c => Orders(c.AsObject()))
                    .FirstOrDefault(o => o["meters"]?.AsArray().Any(m => (string)m["fileName"] == name) == true);
                // Only a name that is some meter's file name is taken (404 otherwise), and only
                // until that order's reads are in (403 after). Azure Blob Storage writes a blob
                // under any name the request may write to.
                if (order == null) return Results.NotFound();
                if (order["meterReads"] != null) return Results.StatusCode(403);
                // Only block blobs are taken here, while Azure Blob Storage's Put Blob also takes
                // page and append blobs.
                if (request.Headers["x-ms-blob-type"] != "BlockBlob") return Results.BadRequest();
                using var content = new MemoryStream();
                await request.Body.CopyToAsync(content);
                var uploads = (store.Data["uploads"] ??= new JsonObject()).AsObject();
                uploads[name] = new JsonObject
                {
                    ["contentType"] = request.ContentType,
                    ["length"] = content.Length,
                    ["content"] = Convert.ToBase64String(content.ToArray())
                };
                return Results.StatusCode(201);
            });
        }

        static IEnumerable<JsonObject> Orders(JsonObject customer) =>
            customer["orders"]?.AsArray().Select(o => o.AsObject()) ?? Enumerable.Empty<JsonObject>();

        static JsonObject Order(JsonObject customer, string orderId) => Orders(customer).FirstOrDefault(o => (string)o["orderId"] == orderId);

        static JsonObject Step(JsonObject order, string stepId) =>
            order["tracking"]["items"].AsArray().Select(i => i.AsObject()).FirstOrDefault(i => (string)i["stepId"] == stepId);

        static JsonObject Slot(string type, bool available) => new JsonObject
        {
            ["type"] = type,
            ["available"] = available,
            ["availableText"] = type == "Morning" ? "Morning (8am - 12pm)" : "Afternoon (12pm - 5pm)",
            ["unavailableText"] = type == "Morning" ? "The morning is fully booked" : "The afternoon is fully booked"
        };

        static string Day(JsonNode installation) =>
            DateTime.ParseExact((string)installation["date"], "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("dddd d MMMM yyyy", CultureInfo.InvariantCulture);

        static string Booking(JsonNode installation) =>
            $"{Day(installation)}, {((string)installation["slot"] == "AM" ? "morning" : "afternoon")}";

        // The step is done: the first step still to come starts, and asks for the customer's action if it needs one.
        static void CompleteStep(JsonObject order, string stepId)
        {
            var step = Step(order, stepId);
            if (step == null || (string)step["state"] == "Complete") return;
            step["state"] = "Complete";
            step["collapsed"] = true;
            step["header"]["subTexts"] = new JsonArray();
            var items = order["tracking"]["items"].AsArray();
            var next = items.FirstOrDefault(i => (string)i["state"] == "Upcoming");
            if (next != null && !items.Any(i => (string)i["state"] == "Current"))
            {
                next["state"] = "Current";
                next["collapsed"] = false;
                if (next["content"]["actions"]?.AsArray().Any(a => RequiredActions.Contains((string)a["type"])) == true)
                    next["header"]["subTexts"] = new JsonArray(new JsonObject { ["text"] = "Action required", ["type"] = "Action" });
            }
            order["tracking"]["header"]["hasAction"] = items.Any(i => i["header"]["subTexts"]?.AsArray().Any(t => (string)t["type"] == "Action") == true);
        }

        // The dashboard's tracking: per address, each order with its current step (TrackingAddress[]).
        static void RefreshDashboards(JsonObject customer)
        {
            var tracking = new JsonArray(Orders(customer).GroupBy(o => (string)o["locationId"]).Select(address => (JsonNode)new JsonObject
            {
                ["location"] = (string)address.First()["location"],
                ["locationId"] = address.Key,
                ["groupedTracking"] = new JsonArray(address.Select(o => (JsonNode)new JsonObject
                {
                    ["displayBeforeServices"] = true,
                    ["displayDefault"] = true,
                    ["orderId"] = (string)o["orderId"],
                    ["serviceType"] = (string)o["serviceType"],
                    ["icon"] = (string)o["tracking"]["header"]["icon"],
                    ["text"] = (string)o["tracking"]["header"]["title"],
                    ["step"] = (o["tracking"]["items"].AsArray().FirstOrDefault(i => (string)i["state"] == "Current")
                                ?? o["tracking"]["items"].AsArray().Last()).DeepClone(),
                    ["address"] = (string)o["location"]
                }).ToArray())
            }).ToArray());
            foreach (var owner in new[] { customer }.Concat(customer["accounts"]?.AsArray().Select(a => a.AsObject()) ?? Enumerable.Empty<JsonObject>()))
                if (owner["dashboard"] is JsonObject dashboard) dashboard["tracking"] = tracking.DeepClone();
        }
    }
}
