// Stand-in for the provider's customer web API (which cannot be had here): an ASP.NET Core minimal API on 127.0.0.1.
// Its data is seeded from data.json beside it, copied into memory at start so that every run begins from the same state;
// the calls change that copy. Login checks the Basic credentials and issues tokens; every other call checks the Bearer
// token (401 when bad) and answers for its customer. While data.json's "maintenance.offline" is true, every call gets
// 503 with the maintenance body. The e-mails it "sends" are printed on its console, one line each.
// Besides the addresses that --urls gives, it listens on an https address of 127.0.0.1 with a port of its own choosing
// (unless --urls gives an https address too), with a self-signed certificate made at start: the card payment page
// returns to https addresses there, as a provider's page does (see PaymentEndpoints).
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CustomerApi
{
    public class ApiServer
    {
        public WebApplication App { get; private set; }
        public Store Store { get; private set; }
        public Tokens Tokens { get; } = new Tokens();

        public static async Task<ApiServer> StartAsync(string[] args, string dataFile = null)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            var urls = builder.Configuration["urls"] ?? "http://localhost:5000";
            if (!urls.Contains("https://")) builder.WebHost.UseUrls(urls + ";https://127.0.0.1:0");
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = Certificate.Value));
            var server = new ApiServer
            {
                App = builder.Build(),
                Store = Store.Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"))
            };
            server.Map();
            await server.App.StartAsync();
            return server;
        }

        public Task StopAsync() => App.StopAsync();

        /// <summary>The https address it listens on (scheme, host and port).</summary>
        public string HttpsAddress => App.Urls.First(u => u.StartsWith("https://"));

        static readonly Lazy<X509Certificate2> Certificate = new Lazy<X509Certificate2>(() =>
            new CertificateRequest("CN=127.0.0.1", ECDsa.Create(ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)));

        readonly SemaphoreSlim _oneAtATime = new SemaphoreSlim(1, 1);

        void Map()
        {
            // One call at a time: the calls read and change one shared copy of the data.
            App.Use(async (context, next) =>
            {
                await _oneAtATime.WaitAsync();
                try { await next(); }
                finally { _oneAtATime.Release(); }
            });

            App.Use(async (context, next) =>
            {
                var maintenance = Store.Data["maintenance"];
                if (maintenance?["offline"]?.GetValue<bool>() == true)
                {
                    context.Response.StatusCode = 503;
                    await context.Response.WriteAsync(maintenance.ToJsonString());
                    return;
                }
                await next();
            });

            var open = App.MapGroup("");
            var authorised = App.MapGroup("").AddEndpointFilter(async (context, next) =>
            {
                var email = Tokens.EmailFor(context.HttpContext.Request.Headers.Authorization, "Bearer", TokenKind.Access);
                var customer = email == null ? null : Store.Customer(email);
                if (customer == null) return Results.Unauthorized();
                context.HttpContext.Items["customer"] = customer;
                return await next(context);
            });

            AuthenticationEndpoints.Map(this, open, authorised);
            DashboardEndpoints.Map(this, open, authorised);
            PaymentEndpoints.Map(this, open, authorised);
            MobileEndpoints.Map(this, open, authorised);
            ProductEndpoints.Map(this, open, authorised);
            OnboardingEndpoints.Map(this, open, authorised);
            MessagesEndpoints.Map(this, open, authorised);
            SettingsEndpoints.Map(this, open, authorised);
            WebPageEndpoints.Map(this, open);
        }
    }

    public class Store
    {
        public JsonObject Data { get; private set; }

        public static Store Load(string path) => new Store { Data = JsonNode.Parse(File.ReadAllText(path)).AsObject() };

        public JsonArray Customers => Data["customers"].AsArray();

        public JsonObject Customer(string email) =>
            Customers.Select(c => c.AsObject()).FirstOrDefault(c => string.Equals((string)c["email"], email, StringComparison.OrdinalIgnoreCase));

        /// <summary>The link of an e-mail that opens the app (its LinkingActivity): uid and token, or a code.</summary>
        public static string AppLink(string email, string name, string value) =>
            $"https://www.pelbedor.example/signup?uid={Uri.EscapeDataString(email)}&{name}={Uri.EscapeDataString(value)}";

        /// <summary>"Sends" an e-mail: prints it on the console, one line, with the link or code the user would use.</summary>
        public static void SendEmail(string to, string subject, string linkOrCode) => Console.WriteLine($"email to {to}: {subject}: {linkOrCode}");
    }

    public static class HttpContextExtensions
    {
        public static JsonObject Customer(this HttpContext context) => (JsonObject)context.Items["customer"];

        public static IEnumerable<JsonNode> Accounts(this HttpContext context) => context.Customer()["accounts"].AsArray();

        public static async Task<JsonNode> ReadJson(this HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text);
        }

        public static IResult Json(JsonNode node, int status = 200) =>
            Results.Content(node?.ToJsonString() ?? "null", "application/json", null, status);

        /// <summary>A refusal with the {"message": ...} body the app shows (409 ConflictApiResponse, 502...).</summary>
        public static IResult Message(string message, int status) => Json(new JsonObject { ["message"] = message }, status);
    }
}
