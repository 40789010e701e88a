// Part of the customer web API stand-in: issues and checks the access, refresh, web and chat tokens.
// The access token is shaped as a JWT whose payload carries what the app reads from it (sub, num, nam, acc).
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Primitives;

namespace CustomerApi
{
    public enum TokenKind
    {
        Access,
        Refresh,
        Web,
        Chat
    }

    public class Tokens
    {
        readonly ConcurrentDictionary<string, (string Email, TokenKind Kind, string Session)> _issued = new ConcurrentDictionary<string, (string, TokenKind, string)>();

        public JsonObject Issue(JsonObject customer)
        {
            var email = (string)customer["email"];
            var accounts = new JsonArray(customer["accounts"].AsArray().Select(a => (JsonNode)new JsonObject
            {
                ["num"] = a["accountNumber"].GetValue<long>(),
                ["nam"] = (string)a["name"],
                ["cat"] = (string)a["category"],
                ["nic"] = (string)a["nickname"]
            }).ToArray());
            var payload = new JsonObject
            {
                ["sub"] = email,
                ["num"] = customer["customerNumber"].ToString(),
                ["nam"] = (string)customer["name"],
                ["acc"] = accounts.ToJsonString(),
                ["exp"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds()
            };
            var session = Random();
            // Shaped as a JWT, but the third segment is random hex, not the HMAC-SHA256 signature
            // over header and payload that HS256 means under the JWT standard; only the _issued
            // lookup can check it.
            var access = $"{Base64Url("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")}.{Base64Url(payload.ToJsonString())}.{Random()}";
            _issued[access] = (email, TokenKind.Access, session);
            var response = new JsonObject
            {
                ["authorised"] = true,
                ["userId"] = customer["customerNumber"].GetValue<long>(),
                ["customerNumber"] = customer["customerNumber"].GetValue<long>(),
                ["accessToken"] = access
            };
            foreach (var (kind, name) in new[] { (TokenKind.Refresh, "refreshToken"), (TokenKind.Web, "webToken"), (TokenKind.Chat, "chatToken") })
            {
                var token = Random();
                _issued[token] = (email, kind, session);
                response[name] = token;
            }
            return response;
        }

        public string EmailFor(StringValues authorization, string scheme, params TokenKind[] kinds)
        {
            var header = authorization.ToString();
            if (!header.StartsWith(scheme + " ", StringComparison.OrdinalIgnoreCase)) return null;
            var token = header.Substring(scheme.Length + 1).Trim();
            // The exp claim is never checked, so a token lasts until revoked, whereas JWT
            // validation rejects it after exp.
            return _issued.TryGetValue(token, out var issued) && kinds.Contains(issued.Kind) ? issued.Email : null;
        }

        public void Revoke(string token) => _issued.TryRemove(token, out _);

        /// <summary>Log out: the refresh, web and chat tokens issued with this access token end; the access token itself,
        /// like a JWT, cannot be taken back.</summary>
        public void EndSession(string accessToken)
        {
            if (!_issued.TryGetValue(accessToken, out var access)) return;
            foreach (var issued in _issued.Where(t => t.Value.Session == access.Session && t.Value.Kind != TokenKind.Access))
                Revoke(issued.Key);
        }

        public void RevokeAll() => _issued.Clear();

        static string Random() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

        static string Base64Url(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
