/*
 * String and decimal helpers: en-NZ currency formatting, finding every occurrence of a substring,
 * plain Base64 conversion, and reading named claims from the payload of a dot-separated token. The
 * claim readers decode the token's second segment from base64url into JSON. They return an empty
 * string when the token is blank, has fewer than two segments or lacks the key.
 */
using CustomerMobile.Core.Models.WebResponses.Account;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CustomerMobile.Core.Utilities
{
    public static class StringExtensions
    {
        public static string ToCurrencyString(this decimal number, bool hasDecimal = true)
        {
            // Group separators are stripped. For example, 1234.56 gives $1234.56, or $1235 with
            // hasDecimal false.
            return number.ToString(hasDecimal ? "C" : "C0", new CultureInfo("en-NZ")).Replace(",", string.Empty);
        }

        public static IList<int> AllIndexOf(this string text, string str, StringComparison comparisonType)
        {
            IList<int> stringIndexs = new List<int>();
            int index = 0;

            // The search resumes after the end of each match, so matches never overlap: searching
            // "aaaa" for "aa" gives 0 and 2.
            for (index = text.IndexOf(str, comparisonType);
                index != -1;
                index = text.IndexOf(str, index + str.Length, comparisonType))
            {
                stringIndexs.Add(index);
            }

            return stringIndexs;
        }

        public static string ExtractCustomerNumber(this string token) => ExtractValueFromToken(token, "num");
        public static string ExtractCustomerName(this string token) => ExtractValueFromToken(token, "nam");
        public static string ExtractSubject(this string token) => ExtractValueFromToken(token, "sub");

        /// <summary>
        /// A missing acc claim yields an empty string; if deserialization returns null, an empty
        /// list is returned instead.
        /// </summary>
        public static List<AccountV2> ExtractAccounts(this string token) => JsonConvert.DeserializeObject<List<AccountV2>>(ExtractValueFromToken(token, "acc")) ?? new List<AccountV2>();

        private static string ExtractValueFromToken(this string token, string key)
        {
            if (string.IsNullOrWhiteSpace(token)) return string.Empty;

            var pieces = token.Split('.');
            if (pieces.Length < 2) return string.Empty;

            var encodedToken = pieces[1];
            // Maps base64url characters back to standard Base64 so that Convert.FromBase64String
            // accepts them.
            encodedToken = encodedToken.Replace('_', '/').Replace('-', '+');

            // Restores the padding that base64url drops: a length of 2 mod 4 needs two '=' and 3
            // mod 4 needs one.
            switch (encodedToken.Length % 4)
            {
                case 2:
                    encodedToken += "==";
                    break;
                case 3:
                    encodedToken += "=";
                    break;
            }

            var inputBytes = Convert.FromBase64String(encodedToken);
            var decodedToken = Encoding.UTF8.GetString(inputBytes);
            // A missing key falls back to an empty string rather than null.
            return (JObject.Parse(decodedToken)[key] ?? string.Empty).Value<string>();
        }

        public static string Base64Encode(this string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
