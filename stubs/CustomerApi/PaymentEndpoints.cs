// Part of the customer web API stand-in: payments, cards, bank details, direct debit and Smooth Pay.
// Data on the customer object: "creditCards" (the Core's CreditCard model, without isCreditCardExpired, which is worked
// out from dateExpiry "MM/YY"), "payments" (what each payment request created), "paymentSettings" (exactly the Core's
// PaymentSettings model; GET api/settings/payment gives it, and the settings endpoints read the same object),
// "directDebit" and "smoothPay" (what was set up). A payment lowers the account's billSummary.currentBalance and its
// balances (oldest first) and sets lastPaymentDate/lastPaymentAmount.
//
// The card payment page belongs to the payment provider and is only a stand-in here: POST api/payments answers with a
// page address under this server (payment-page/{paymentId}) and the success/failure addresses the PaymentWebView watches
// for (payment-page/{paymentId}/success or /failure under its https address, see ApiServer). Submitting a card on that
// page (POST payment-page/{paymentId}, form fields cardNumber, expiry "MM/YY", cardHolderName) completes the payment (a
// Luhn-valid, unexpired card) or declines it, and redirects to the success or failure address; GET
// api/payments/{id}/status then reports success "1" or "0".
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static CustomerApi.HttpContextExtensions;

namespace CustomerApi
{
    public static class PaymentEndpoints
    {
        // The bank codes a New Zealand account number can start with.
        static readonly string[] BankCodes = { "01", "02", "03", "06", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23", "24", "25", "27", "30", "31", "38" };

        static readonly TimeZoneInfo NewZealand = TimeZoneInfo.FindSystemTimeZoneById("Pacific/Auckland");

        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            var store = server.Store;

            authorised.MapGet("api/settings/payment", (HttpContext context) =>
                context.Customer()["paymentSettings"] is JsonNode settings ? Json(settings.DeepClone()) : Results.NotFound());

            // Credit cards
            authorised.MapGet("api/customers/{customerNumber}/creditcards", (HttpContext context, string customerNumber, bool? includeExpiredCreditCards) =>
            {
                var customer = context.Customer();
                if (customer["customerNumber"].ToString() != customerNumber) return Results.NotFound();
                var cards = Cards(customer).Select(Card).Where(c => includeExpiredCreditCards == true || !(bool)c["isCreditCardExpired"]);
                return Json(new JsonObject { ["creditCards"] = new JsonArray(cards.ToArray()) });
            });

            authorised.MapDelete("api/customers/{customerNumber}/creditcards/{creditCardId:int}", (HttpContext context, string customerNumber, int creditCardId) =>
            {
                var customer = context.Customer();
                var card = Cards(customer).FirstOrDefault(c => (int)c["userCreditCardId"] == creditCardId);
                if (customer["customerNumber"].ToString() != customerNumber || card == null) return Results.NotFound();
                Cards(customer).Remove(card);
                return Results.Ok();
            });

            // Saves the card a completed payment was made with; a card already saved is refused with 406.
            authorised.MapPost("api/creditcards/payments/{paymentId:int}", (HttpContext context, int paymentId) =>
            {
                var customer = context.Customer();
                var payment = Payment(customer, paymentId);
                if (payment == null || (string)payment["status"] != "Completed" || payment["card"] == null) return Results.NotFound();
                var (card, added) = SaveCard(store, customer, payment["card"].AsObject());
                if (!added)
                    return Json(new JsonObject { ["message"] = new JsonArray("This card is already saved."), ["success"] = false, ["secondaryStatusCode"] = 406 }, 406);
                return Json(Card(card));
            });

            // Payments: a new card through the provider's page, a saved card, a one-off bank transfer.
            authorised.MapPost("api/payments", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var payment = NewPayment(store, customer, await context.Request.ReadJson());
                if (payment == null) return Results.BadRequest();
                var page = $"{context.Request.Scheme}://{context.Request.Host}/payment-page/{payment["paymentId"]}";
                return Json(new JsonObject
                {
                    ["paymentId"] = payment["paymentId"].DeepClone(),
                    ["paymentUrl"] = page,
                    ["successUrl"] = ReturnAddress(server, (int)payment["paymentId"], true),
                    ["failureUrl"] = ReturnAddress(server, (int)payment["paymentId"], false)
                });
            });

            authorised.MapPost("api/payments/savedcard", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var body = await context.Request.ReadJson();
                var card = Cards(customer).FirstOrDefault(c => (int)c["userCreditCardId"] == (int?)body?["savedCreditCardId"]);
                if (card == null || (bool)Card(card)["isCreditCardExpired"]) return Results.StatusCode(406);
                var payment = NewPayment(store, customer, body);
                if (payment == null) return Results.BadRequest();
                payment["card"] = card.DeepClone();
                Complete(customer, payment);
                return Results.Ok();
            });

            authorised.MapPost("api/payments/banktransfer", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var body = await context.Request.ReadJson();
                var account = body?["accountDetails"];
                if (!IsValidBankAccount((string)account?["bankAccountNumber"])) return Results.BadRequest();
                var payment = NewPayment(store, customer, body["payment"]);
                if (payment == null) return Results.BadRequest();
                payment["bankAccount"] = account.DeepClone();
                Complete(customer, payment, "Pending");
                // The transfer is taken later: it is a pending future payment; a new account is saved for next time.
                var settings = customer["paymentSettings"];
                settings["futurePaymentsPending"] = true;
                if (string.IsNullOrEmpty((string)settings["bankAccountNumber"])) SaveBankAccount(customer, account);
                return Results.Ok();
            });

            authorised.MapGet("api/payments/{paymentId:int}/status", (HttpContext context, int paymentId) =>
            {
                var payment = Payment(context.Customer(), paymentId);
                if (payment == null) return Results.NotFound();
                return Json(new JsonObject { ["paymentId"] = paymentId, ["success"] = (string)payment["status"] == "Completed" ? "1" : "0" });
            });

            // The provider's payment page (a stand-in, see the top of this file).
            open.MapGet("payment-page/{paymentId:int}", (int paymentId) =>
            {
                var (_, payment) = FindPayment(store, paymentId);
                if (payment == null) return Results.NotFound();
                var what = (bool)payment["isAuth"] ? "Add your card" : $"Pay {(decimal)payment["total"]:0.00}";
                return Results.Content($"<html><body><h1>{what}</h1><form method=\"post\"><input name=\"cardNumber\"/><input name=\"expiry\"/>"
                    + "<input name=\"cardHolderName\"/><button type=\"submit\">Submit</button></form></body></html>", "text/html");
            });

            open.MapPost("payment-page/{paymentId:int}", async (HttpRequest request, int paymentId) =>
            {
                var (customer, payment) = FindPayment(store, paymentId);
                if (payment == null || (string)payment["status"] != "Started") return Results.NotFound();
                var form = await request.ReadFormAsync();
                var number = Regex.Replace(form["cardNumber"].ToString(), "[^0-9]", "");
                var expiry = form["expiry"].ToString();
                var card = new JsonObject
                {
                    ["cardNumber"] = "XXXX-XXXX-XXXX-" + (number.Length >= 4 ? number[^4..] : number),
                    ["dateExpiry"] = expiry,
                    ["cardHolderName"] = form["cardHolderName"].ToString(),
                    ["cardName"] = number.StartsWith("4") ? "Visa" : number.StartsWith("5") ? "Mastercard" : number.StartsWith("3") ? "Amex" : "Card"
                };
                var accepted = IsLuhnValid(number) && !IsExpired(expiry);
                if (accepted)
                {
                    payment["card"] = card;
                    Complete(customer, payment);
                }
                else
                    payment["status"] = "Failed";
                return Results.Redirect(ReturnAddress(server, paymentId, accepted));
            });

            open.MapGet("payment-page/{paymentId:int}/success", () => Results.Content("<html><body>Thank you.</body></html>", "text/html"));
            open.MapGet("payment-page/{paymentId:int}/failure", () => Results.Content("<html><body>Your card was declined.</body></html>", "text/html"));

            // Bank accounts
            authorised.MapGet("api/bankaccounts/{accountNumber}/validate", (string accountNumber) =>
                Json(new JsonObject { ["isValid"] = IsValidBankAccount(accountNumber) }));

            authorised.MapPost("api/bankaccounts", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var account = await context.Request.ReadJson();
                if (!IsValidBankAccount((string)account?["bankAccountNumber"])) return Results.BadRequest();
                if (!string.IsNullOrEmpty((string)customer["paymentSettings"]["bankAccountNumber"])) return Results.Conflict();
                SaveBankAccount(customer, account);
                return Results.Ok();
            });

            authorised.MapPut("api/payments/banktransfer", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var account = await context.Request.ReadJson();
                if (!IsValidBankAccount((string)account?["bankAccountNumber"])) return Results.BadRequest();
                if (string.IsNullOrEmpty((string)customer["paymentSettings"]["bankAccountNumber"])) return Results.NotFound();
                SaveBankAccount(customer, account);
                return Results.Ok();
            });

            // A bank account with a pending future payment cannot be deleted.
            authorised.MapDelete("api/bankaccounts/{accountNumber}", (HttpContext context, string accountNumber) =>
            {
                var settings = context.Customer()["paymentSettings"];
                if ((string)settings["bankAccountNumber"] != accountNumber) return Results.NotFound();
                if ((bool?)settings["futurePaymentsPending"] == true) return Results.Conflict();
                settings["bankAccountNumber"] = "";
                settings["accountHolder"] = "";
                settings["bankName"] = "";
                return Results.Ok();
            });

            // Direct debit. While a direct debit request is still being processed, another cannot be set up (502).
            authorised.MapGet("api/directdebit", (HttpContext context) =>
            {
                var customer = context.Customer();
                if ((string)customer["directDebit"]?["status"] == "Pending")
                    return Message("Your last direct debit request is still being processed. Please try again in a few days.", 502);
                var agreement = new JsonArray("I authorise Pelbedor to charge my card for each bill on its due date.");
                var cards = Cards(customer).Select(Card).ToArray();
                return Json(new JsonObject
                {
                    ["title"] = "Set up direct debit",
                    ["subTitle"] = "How would you like to pay your bills?",
                    ["buttonText"] = "Next",
                    ["bankAccountOptionText"] = "From my bank account",
                    ["creditCardOptionText"] = "From my credit card",
                    ["showExistingOption"] = cards.Length > 0,
                    ["directDebitPopupTitle"] = "Use your saved bank account or add a new one?",
                    ["creditCardPopupTitle"] = "Use a saved card or add a new one?",
                    ["chooseExistingButtonText"] = "Use saved",
                    ["addNewButtonText"] = "Add new",
                    ["existingContent"] = new JsonObject
                    {
                        ["buttonText"] = "Set up direct debit", ["title"] = "Choose a card", ["subTitle"] = "Your saved cards",
                        ["agreementContents"] = agreement.DeepClone(), ["creditCards"] = new JsonArray(cards)
                    },
                    ["newContent"] = new JsonObject
                    {
                        ["title"] = "Add a card", ["subTitle"] = "Your bills will be charged to this card", ["buttonText"] = "Add card",
                        ["agreementContents"] = agreement
                    },
                    ["hasBankAccountSaved"] = !string.IsNullOrEmpty((string)customer["paymentSettings"]["bankAccountNumber"])
                });
            });

            authorised.MapPost("api/payments/directdebit", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var account = await context.Request.ReadJson();
                if (!IsValidBankAccount((string)account?["bankAccountNumber"])) return Results.BadRequest();
                SaveBankAccount(customer, account);
                customer["directDebit"] = new JsonObject { ["method"] = "BankAccount", ["bankAccountNumber"] = (string)account["bankAccountNumber"], ["status"] = "Pending" };
                return Results.Ok();
            });

            // A card authorised on the payment page (a completed isAuth payment) is saved and used for direct debit.
            authorised.MapPost("api/directdebit/payments/{paymentId:int}", (HttpContext context, int paymentId) =>
            {
                var customer = context.Customer();
                var payment = Payment(customer, paymentId);
                if (payment == null || (string)payment["status"] != "Completed" || payment["card"] == null)
                    return Json(new JsonObject { ["success"] = false, ["message"] = "The card could not be authorised." });
                return Json(CardDirectDebit(customer, SaveCard(store, customer, payment["card"].AsObject()).Card));
            });

            authorised.MapPost("api/directdebit/creditcards/{creditCardId:int}", (HttpContext context, int creditCardId) =>
            {
                var customer = context.Customer();
                var card = Cards(customer).FirstOrDefault(c => (int)c["userCreditCardId"] == creditCardId);
                if (card == null || (bool)Card(card)["isCreditCardExpired"])
                    return Json(new JsonObject { ["success"] = false, ["message"] = "This card cannot be used for direct debit." });
                return Json(CardDirectDebit(customer, card));
            });

            // Smooth Pay: even payments from the account's annual estimate, starting on one of the next 20 working days.
            authorised.MapGet("api/smoothpay", (HttpContext context) =>
            {
                var customer = context.Customer();
                return Json(new JsonObject
                {
                    ["Title"] = "SmoothPay",
                    ["SubTitle"] = "Spread your costs into even payments",
                    ["Dates"] = new JsonArray(SmoothPayDates().Select(d => (JsonNode)new JsonObject
                    {
                        ["date"] = TimeZoneInfo.ConvertTimeToUtc(d, NewZealand).ToString("yyyy-MM-ddTHH:mm:ssZ")
                    }).ToArray()),
                    ["DateTextTitle"] = "Choose your first payment date",
                    ["PaymentFrequency"] = new JsonObject
                    {
                        ["Description"] = "How often would you like to pay?",
                        ["PaymentOptions"] = new JsonArray(SmoothPayOptions(customer).Select(o => (JsonNode)new JsonObject
                        {
                            ["Type"] = o.Type, ["Description"] = o.Type, ["Amount"] = o.Amount.ToString("C", CultureInfo.GetCultureInfo("en-NZ"))
                        }).ToArray())
                    },
                    ["ButtonName"] = "Next",
                    ["Popup"] = new JsonObject
                    {
                        ["Description"] = "Pay from your saved bank account or a new one?", ["ButtonLeft"] = "Saved account", ["ButtonRight"] = "New account"
                    },
                    ["HasBankAccountSaved"] = !string.IsNullOrEmpty((string)customer["paymentSettings"]["bankAccountNumber"])
                });
            });

            authorised.MapPost("api/smoothpay/setup", async (HttpContext context) =>
            {
                var customer = context.Customer();
                var body = await context.Request.ReadJson();
                var option = SmoothPayOptions(customer).FirstOrDefault(o => o.Type == (string)body?["paymentFrequency"]);
                var start = DateTime.TryParse((string)body?["startDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date.Date : (DateTime?)null;
                if (option.Type == null || start == null || !SmoothPayDates().Contains(start.Value) || !IsValidBankAccount((string)body["bankAccountNumber"]))
                    return Json(new JsonObject { ["success"] = false, ["message"] = "SmoothPay could not be set up." });
                customer["smoothPay"] = new JsonObject
                {
                    ["paymentFrequency"] = option.Type,
                    ["amount"] = option.Amount,
                    ["startDate"] = start.Value.ToString("yyyy-MM-dd"),
                    ["bankAccountNumber"] = (string)body["bankAccountNumber"],
                    ["branchCode"] = (string)body["branchCode"],
                    ["accountHolder"] = (string)body["accountHolder"]
                };
                return Json(new JsonObject
                {
                    ["success"] = true,
                    ["message"] = $"Your SmoothPay of {option.Amount.ToString("C", CultureInfo.GetCultureInfo("en-NZ"))} {option.Type.ToLowerInvariant()} starts on {start.Value:dd/MM/yyyy}."
                });
            });
        }

        static JsonArray Cards(JsonObject customer) => (customer["creditCards"] ??= new JsonArray()).AsArray();

        static JsonArray Payments(JsonObject customer) => (customer["payments"] ??= new JsonArray()).AsArray();

        static JsonObject Payment(JsonObject customer, int paymentId) =>
            Payments(customer).FirstOrDefault(p => (int)p["paymentId"] == paymentId)?.AsObject();

        static (JsonObject Customer, JsonObject Payment) FindPayment(Store store, int paymentId) =>
            store.Customers.Select(c => (c.AsObject(), Payment(c.AsObject(), paymentId))).FirstOrDefault(found => found.Item2 != null);

        // A saved card as the app reads it (CreditCard), with isCreditCardExpired.
        static JsonNode Card(JsonNode card)
        {
            var copy = card.DeepClone();
            copy["isCreditCardExpired"] = IsExpired((string)card["dateExpiry"]);
            return copy;
        }

        static bool IsExpired(string expiry)
        {
            if (!DateTime.TryParseExact(expiry, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var month)) return true;
            return month.AddMonths(1) <= DateTime.Today;
        }

        // The success and failure addresses: https, as a real provider's are (the PaymentWebViewClient sends an address
        // without "https" to the external browser and watches for these); this server's https address, so no address is fixed.
        static string ReturnAddress(ApiServer server, int paymentId, bool success) =>
            $"{server.HttpsAddress}/payment-page/{paymentId}/{(success ? "success" : "failure")}";

        static bool IsLuhnValid(string number)
        {
            if (number.Length < 12) return false;
            var sum = number.Reverse().Select((c, i) => (c - '0') * (i % 2 == 1 ? 2 : 1)).Sum(d => d > 9 ? d - 9 : d);
            return sum % 10 == 0;
        }

        // An account number as the app sends it, bank-branch-account-suffix: 2, 4, 7 and 2 or 3 digits, of a known bank.
        static bool IsValidBankAccount(string number)
        {
            var match = Regex.Match(number ?? "", @"^(\d{2})-\d{4}-\d{7}-\d{2,3}$");
            return match.Success && BankCodes.Contains(match.Groups[1].Value);
        }

        static void SaveBankAccount(JsonObject customer, JsonNode account)
        {
            var settings = customer["paymentSettings"];
            settings["bankAccountNumber"] = (string)account["bankAccountNumber"];
            settings["accountHolder"] = (string)account["accountName"];
            settings["bankName"] = (string)account["branch"];
        }

        static (JsonNode Card, bool Added) SaveCard(Store store, JsonObject customer, JsonObject card)
        {
            var saved = Cards(customer).FirstOrDefault(c => (string)c["cardNumber"] == (string)card["cardNumber"] && (string)c["dateExpiry"] == (string)card["dateExpiry"]);
            if (saved != null) return (saved, false);
            var id = store.Customers.SelectMany(c => Cards(c.AsObject())).Select(c => (int)c["userCreditCardId"]).DefaultIfEmpty(0).Max() + 1;
            var added = card.DeepClone().AsObject();
            added["userCreditCardId"] = id;
            Cards(customer).Add(added);
            return (added, true);
        }

        static JsonObject CardDirectDebit(JsonObject customer, JsonNode card)
        {
            customer["directDebit"] = new JsonObject { ["method"] = "CreditCard", ["userCreditCardId"] = (int)card["userCreditCardId"], ["status"] = "Pending" };
            return new JsonObject
            {
                ["userBankAccountId"] = 0, ["success"] = true, ["updated"] = false, ["unauthorized"] = false,
                ["message"] = $"Your bills will be charged to {(string)card["cardName"]} {(string)card["cardNumber"]} by direct debit."
            };
        }

        // Records a payment request (PostPaymentUrlRequest) for one of the customer's accounts; a card surcharge is worked
        // out from the account's surcharge. Null when it names no account of the customer or no positive amount.
        static JsonObject NewPayment(Store store, JsonObject customer, JsonNode request)
        {
            var line = request?["accounts"]?.AsArray().FirstOrDefault();
            var account = customer["accounts"].AsArray().FirstOrDefault(a => a["accountNumber"].ToString() == line?["accountNumber"]?.ToString());
            var isAuth = (bool?)request?["isAuth"] == true;
            var amount = (decimal?)request?["total"] ?? 0m;
            if (account == null || (amount <= 0 && !isAuth)) return null;
            var method = (string)request["paymentMethod"];
            var surchargePercentage = method == "BankTransfer" ? 0m : (decimal?)account["dashboard"]["surcharge"] ?? 0m;
            var id = store.Customers.SelectMany(c => Payments(c.AsObject())).Select(p => (int)p["paymentId"]).DefaultIfEmpty(90000).Max() + 1;
            var payment = new JsonObject
            {
                ["paymentId"] = id,
                ["accountNumber"] = account["accountNumber"].DeepClone(),
                ["paymentMethod"] = method,
                ["isAuth"] = isAuth,
                ["amount"] = amount,
                ["surcharge"] = Math.Round(amount * surchargePercentage / 100m, 2),
                ["total"] = amount + Math.Round(amount * surchargePercentage / 100m, 2),
                ["savedCreditCardId"] = request["savedCreditCardId"]?.DeepClone(),
                ["discounts"] = request["discounts"]?.DeepClone(),
                ["status"] = "Started",
                ["created"] = DateTime.UtcNow
            };
            Payments(customer).Add(payment);
            return payment;
        }

        // A completed (or accepted pending) payment lowers the account's balance and its balances, oldest first. Discounts
        // sent with it (a prompt payment discount being reinstated) are given back too, and leave the balance.
        static void Complete(JsonObject customer, JsonObject payment, string status = "Completed")
        {
            payment["status"] = status;
            if ((bool)payment["isAuth"]) return;
            var account = customer["accounts"].AsArray().First(a => a["accountNumber"].ToString() == payment["accountNumber"].ToString());
            var summary = account["dashboard"]["billSummary"];
            var amount = (decimal)payment["amount"];
            var discountIds = (payment["discounts"] as JsonArray)?.Select(d => d["id"]?.ToString()).ToHashSet() ?? new HashSet<string>();
            var given = 0m;
            foreach (var balance in summary["balances"]?.AsArray() ?? new JsonArray())
            {
                var discounts = balance["discounts"] as JsonArray;
                var back = discounts?.Where(d => discountIds.Contains(d["id"]?.ToString())).ToList() ?? new List<JsonNode>();
                if (back.Count == 0) continue;
                given += back.Sum(d => (decimal?)d["recoverableAmount"] ?? 0m);
                back.ForEach(d => discounts.Remove(d));
                if (discounts.Count == 0) balance["minimumPaymentForPPDReinstate"] = null;
            }
            payment["discountGivenBack"] = given;
            var credit = amount + given;
            summary["currentBalance"] = ((decimal?)summary["currentBalance"] ?? 0m) - credit;
            var balances = summary["balances"]?.AsArray();
            foreach (var balance in balances?.OrderBy(b => (DateTime?)b["dueDate"]).ToList() ?? new List<JsonNode>())
            {
                var due = (decimal?)balance["amount"] ?? 0m;
                var paid = Math.Min(due, credit);
                credit -= paid;
                if (due - paid <= 0 && balance["minimumPaymentForPPDReinstate"] == null) balances.Remove(balance);
                else balance["amount"] = due - paid;
            }
            summary["lastPaymentDate"] = DateTime.UtcNow;
            summary["lastPaymentAmount"] = amount;
        }

        static IEnumerable<DateTime> SmoothPayDates()
        {
            var today = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, NewZealand).Date;
            return Enumerable.Range(1, 40).Select(d => today.AddDays(d))
                .Where(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday).Take(20).ToList();
        }

        static IEnumerable<(string Type, decimal Amount)> SmoothPayOptions(JsonObject customer)
        {
            var estimate = customer["accounts"].AsArray().Sum(a => (decimal?)a["annualEstimate"] ?? 0m);
            return new[] { ("Weekly", 52m), ("Fortnightly", 26m), ("Monthly", 12m) }.Select(o => (o.Item1, Math.Round(estimate / o.Item2, 2)));
        }
    }
}
