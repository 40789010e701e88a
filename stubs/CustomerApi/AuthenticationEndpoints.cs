// Part of the customer web API stand-in: log in and out, tokens, registration, the products (dashboard) of an account,
// what's new and the push-notification token. Registration, resend and password reset "send" their e-mail (Store.SendEmail).
using System.Text;
using System.Text.Json.Nodes;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class AuthenticationEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            var store = server.Store;
            var tokens = server.Tokens;

            open.MapPost("api/auth/login", (HttpRequest request) =>
            {
                var (email, password) = BasicCredentials(request.Headers.Authorization);
                var customer = email == null ? null : store.Customer(email);
                if (customer == null || (string)customer["password"] != password) return Results.StatusCode(401);
                if (customer["noAuthority"]?.GetValue<bool>() == true) return Results.StatusCode(403);
                if (customer["locked"]?.GetValue<bool>() == true) return Results.StatusCode(406);
                return Json(tokens.Issue(customer));
            });

            open.MapPost("api/auth/refresh", (HttpRequest request) =>
            {
                var email = tokens.EmailFor(request.Headers.Authorization, "Basic", TokenKind.Refresh, TokenKind.Access);
                var customer = email == null ? null : store.Customer(email);
                return customer == null ? Results.StatusCode(401) : Json(tokens.Issue(customer));
            });

            authorised.MapPost("api/auth/logout", (HttpRequest request) =>
            {
                tokens.EndSession(request.Headers.Authorization.ToString().Substring("Bearer ".Length).Trim());
                return Results.Ok();
            });

            open.MapPost("api/registration", async (HttpRequest request) =>
            {
                var body = await request.ReadJson();
                var email = (string)body?["emailAddress"];
                var customer = string.IsNullOrEmpty(email) ? null : store.Customer(email);
                var accountNumber = (string)body?["accountNumber"];
                if (customer == null && !string.IsNullOrEmpty(accountNumber))
                {
                    var name = $"{(string)body["firstName"]} {(string)body["lastName"]}";
                    customer = store.Customers.Select(c => c.AsObject()).FirstOrDefault(c =>
                        string.Equals((string)c["name"], name, StringComparison.OrdinalIgnoreCase)
                        && c["accounts"].AsArray().Any(a => a["accountNumber"].ToString() == accountNumber));
                    if (customer != null) customer["email"] = email;
                }
                if (customer == null)
                {
                    var unlinked = store.Data["unlinkedEmails"].AsArray().Any(e => string.Equals((string)e, email, StringComparison.OrdinalIgnoreCase));
                    return Results.StatusCode(unlinked && string.IsNullOrEmpty(accountNumber) ? 422 : 404);
                }
                SendRegistration(store, email, false);
                return Results.Ok();
            });

            open.MapPost("api/registration/resend", async (HttpRequest request) =>
            {
                var body = await request.ReadJson();
                var email = (string)body?["emailAddress"];
                if (string.IsNullOrEmpty(email) || store.Customer(email) == null) return Results.NotFound();
                SendRegistration(store, email, body["isRegisterViaCode"]?.GetValue<bool>() == true);
                return Results.Ok();
            });

            open.MapGet("api/registration/codes/{code}", (string code) =>
            {
                var found = store.Data["registrationCodes"].AsArray().FirstOrDefault(c => (string)c["code"] == code);
                if (found == null) return Results.NotFound();
                var email = (string)found["email"];
                var token = NewRegistrationToken(store, email);
                return Json(new JsonObject
                {
                    ["resetPasswordTokenState"] = (string)found["state"],
                    ["email"] = email,
                    ["name"] = (string)store.Customer(email)?["name"],
                    ["resetPasswordToken"] = token
                });
            });

            open.MapGet("api/registration/tokens/{token}", (string token) =>
            {
                var found = RegistrationToken(store, token);
                if (found == null) return Results.NotFound();
                return found["expired"]?.GetValue<bool>() == true ? Results.BadRequest() : Results.Ok();
            });

            open.MapPost("api/registration/password", async (HttpRequest request) =>
            {
                var body = await request.ReadJson();
                var found = RegistrationToken(store, (string)body?["token"]);
                if (found == null || found["expired"]?.GetValue<bool>() == true) return Results.BadRequest();
                var customer = store.Customer((string)found["email"]);
                customer["password"] = Encoding.UTF8.GetString(Convert.FromBase64String((string)body["password"]));
                found["expired"] = true;
                return Results.Ok();
            });

            authorised.MapGet("api/products/{accountNumber?}", (HttpContext context, string accountNumber) =>
            {
                var customer = context.Customer();
                var owner = accountNumber == null ? customer
                    : customer["accounts"].AsArray().FirstOrDefault(a => a["accountNumber"].ToString() == accountNumber);
                if (owner?["dashboard"] == null) return Results.NotFound();
                var dashboard = WebPageEndpoints.OwnAddresses(owner["dashboard"].DeepClone(), context.Request);
                dashboard["messageSummary"] = MessagesEndpoints.Summary(customer);
                return Json(dashboard);
            });

            authorised.MapGet("api/whatsnew", (HttpContext context) =>
            {
                var unseen = (context.Customer()["whatsNew"]?.AsArray() ?? new JsonArray())
                    .Where(f => f["seen"]?.GetValue<bool>() != true).Select(f => f.DeepClone()).ToArray();
                return unseen.Length == 0 ? Results.NoContent() : Json(new JsonObject { ["notifications"] = new JsonArray(unseen) });
            });

            authorised.MapPost("api/notifications/token", async (HttpContext context) =>
            {
                var body = await context.Request.ReadJson();
                var deviceId = context.Request.Headers["InstallationId"].ToString();
                var tokensOfCustomer = context.Customer()["notificationTokens"] ??= new JsonArray();
                var existing = tokensOfCustomer.AsArray().FirstOrDefault(t => (string)t["deviceId"] == deviceId);
                if (existing != null) tokensOfCustomer.AsArray().Remove(existing);
                tokensOfCustomer.AsArray().Add(new JsonObject
                {
                    ["deviceId"] = deviceId,
                    ["platform"] = body?["platform"]?.DeepClone(),
                    ["token"] = (string)body?["notificationToken"],
                    ["userAgent"] = (string)body?["userAgentString"]
                });
                return Results.Ok();
            });

            authorised.MapDelete("api/notifications/token/{deviceId}", (HttpContext context, string deviceId) =>
            {
                var tokensOfCustomer = context.Customer()["notificationTokens"]?.AsArray();
                var existing = tokensOfCustomer?.FirstOrDefault(t => (string)t["deviceId"] == deviceId);
                if (existing == null) return Results.NotFound();
                tokensOfCustomer.Remove(existing);
                return Results.Ok();
            });
        }

        static (string Email, string Password) BasicCredentials(Microsoft.Extensions.Primitives.StringValues authorization)
        {
            var header = authorization.ToString();
            if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return (null, null);
            try
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                var colon = pair.IndexOf(':');
                return colon < 0 ? (null, null) : (pair.Substring(0, colon), pair.Substring(colon + 1));
            }
            catch (FormatException)
            {
                return (null, null);
            }
        }

        static JsonNode RegistrationToken(Store store, string token) =>
            store.Data["registrationTokens"].AsArray().FirstOrDefault(t => (string)t["token"] == token);

        static string NewRegistrationToken(Store store, string email)
        {
            var token = Guid.NewGuid().ToString("N");
            store.Data["registrationTokens"].AsArray().Add(new JsonObject { ["token"] = token, ["email"] = email, ["expired"] = false });
            return token;
        }

        // Registration sends the customer an email with a link (a token) or, for a letter-style registration, a code.
        static void SendRegistration(Store store, string email, bool viaCode)
        {
            if (viaCode)
            {
                var code = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
                store.Data["registrationCodes"].AsArray().Add(new JsonObject
                {
                    ["code"] = code,
                    ["email"] = email,
                    ["state"] = "Active"
                });
                Store.SendEmail(email, "Your registration code " + code, Store.AppLink(email, "code", code));
            }
            else
                Store.SendEmail(email, "Complete your registration", Store.AppLink(email, "token", NewRegistrationToken(store, email)));
        }

        // A password reset is a registration token too: its link opens the app, which validates it and asks for a password.
        public static void SendPasswordReset(Store store, string email) =>
            Store.SendEmail(email, "Reset your password", Store.AppLink(email, "token", NewRegistrationToken(store, email)));
    }
}
