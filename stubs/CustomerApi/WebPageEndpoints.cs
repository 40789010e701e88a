// Part of the customer web API stand-in: the provider's web pages that the app opens in its web views, as plain HTML.
// The paths are those of StringConstants.Web (forgot-password, contact-us, faq/maintenance-and-faults) and those of the
// page addresses in the dashboard data (help/faq, help/contact-us, privacy, terms, my-account/...). data.json gives those
// on the provider's site (https://www.pelbedor.example/<path>); the API gives them on its own address (OwnAddresses), so
// the app's web views reach these pages. A page opened with the app's headers (AuthToken: the web token) says who is
// signed in. The forgot-password form (POST, field email)
// "sends" a known address the reset e-mail (AuthenticationEndpoints.SendPasswordReset); every address gets the same answer.
using System.Net;
using System.Text.Json.Nodes;

namespace CustomerApi
{
    public static class WebPageEndpoints
    {
        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            ["contact-us"] = "Contact us",
            ["faq/maintenance-and-faults"] = "Maintenance and faults FAQs",
            ["help/contact-us"] = "Contact us",
            ["help/faq"] = "FAQs",
            ["privacy"] = "Privacy policy",
            ["terms"] = "Terms and conditions",
            ["terms/banking"] = "Banking terms and conditions",
            ["terms/direct-debit"] = "Direct debit terms and conditions",
            ["terms/credit-card-direct-debit"] = "Credit card direct debit terms and conditions",
            ["terms/smooth-pay"] = "Smooth Pay terms and conditions",
            ["help/understanding-your-bill"] = "Understanding your bill",
            ["my-account/transactions"] = "Transaction history",
            ["my-account/settings"] = "My settings",
            ["my-account/accounts"] = "Manage accounts"
        };

        public static void Map(ApiServer server, RouteGroupBuilder open)
        {
            foreach (var (path, title) in Pages)
                open.MapGet(path, (HttpRequest request) => Page(title, SignedIn(server, request)));

            open.MapGet("forgot-password", () => Page("Forgot password",
                "<form method=\"post\"><input type=\"email\" name=\"email\"/><button type=\"submit\">Send</button></form>"));

            open.MapPost("forgot-password", async (HttpRequest request) =>
            {
                var email = (await request.ReadFormAsync())["email"].ToString().Trim();
                if (email.Length > 0 && server.Store.Customer(email) != null) AuthenticationEndpoints.SendPasswordReset(server.Store, email);
                return Page("Forgot password", "<p>If this address is registered, we have sent it an e-mail to reset your password.</p>");
            });
        }

        const string ProviderSite = "https://www.pelbedor.example/";

        /// <summary>The addresses on the provider's site of the pages served here, changed to this server's address (in place).</summary>
        public static JsonNode OwnAddresses(JsonNode node, HttpRequest request)
        {
            foreach (var value in node.AsObject().ToList())
                if (value.Value is JsonValue text && text.TryGetValue(out string url) && url.StartsWith(ProviderSite) && Pages.ContainsKey(url.Substring(ProviderSite.Length)))
                    node[value.Key] = $"{request.Scheme}://{request.Host}/{url.Substring(ProviderSite.Length)}";
            return node;
        }

        static string SignedIn(ApiServer server, HttpRequest request)
        {
            var email = server.Tokens.EmailFor("Web " + request.Headers["AuthToken"], "Web", TokenKind.Web);
            var customer = email == null ? null : server.Store.Customer(email);
            return customer == null ? "" : $"<p>Signed in as {WebUtility.HtmlEncode((string)customer["name"])} ({customer["customerNumber"]})</p>";
        }

        static IResult Page(string title, string body) =>
            Results.Content($"<html><head><title>{title}</title></head><body><h1>{title}</h1>{body}</body></html>", "text/html");
    }
}
