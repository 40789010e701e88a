// Paying a bill (new card, saved card, one-off bank transfer), saving the card, managing cards
// and bank accounts, direct debit and Smooth Pay. Paula Card (510001, account 1100001) has a Visa and an expired
// Mastercard saved and no bank account; Bruce Bank (510002, account 1100002) has a saved bank account and cards.
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Core.ViewModels.Settings;
using CustomerMobile.Core.ViewModels.Settings.ManageBankDetails;
using CustomerMobile.Core.ViewModels.Settings.ManageCreditCards;
using CustomerMobile.Core.ViewModels.Settings.SetupDirectDebit;
using CustomerMobile.Core.ViewModels.Settings.SmoothPay;
using CustomerMobile.Core.ViewModels.SmoothPay;
using Xunit;

namespace CustomerMobile.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// Login emails of the two seeded customers; every helper that reads the store takes one of
        /// them to find the customer's record.
        /// </summary>
        const string Paula = "paula.card@example.com", Bruce = "bruce.bank@example.com";

        [Fact]
        public async Task PayBillByNewCard()
        {
            // registered: true starts the app already registered, so each test begins at the login
            // screen instead of the registration flow.
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);

            // Paying 100 by card adds a 1.5% surcharge, giving 100 + 1.50 = 101.50 as the stored
            // total below; PayByCard checks the surcharge text on the way.
            PayByCard(app, "100", "Enter a new card");
            var success = await PayOnCardPage(app, "4111 1111 1111 1111");

            Assert.Equal("Thank you", success.HeadingText);
            // The save-card offer appears only after paying with a new card; the saved-card test
            // below expects it to be false.
            Assert.True(success.DisplaySaveCreditCard);
            var payment = LastPayment(app, Paula);
            // Comparing tuples checks all three stored fields in one assertion, and a failure
            // shows every value together.
            Assert.Equal(("NonSavedCreditcard", "Completed", 101.50m), ((string)payment["paymentMethod"], (string)payment["status"], (decimal)payment["total"]));
            // The seeded balance is 250 (the declined-card test shows it unchanged), and 250 - 100
            // = 150. The 1.50 surcharge is charged but does not lower the balance.
            Assert.Equal(150m, (decimal)BillSummary(app, Paula)["currentBalance"]);
            // The first balance entry drops by the same amount as the current balance, so both
            // must be updated together.
            Assert.Equal(150m, (decimal)BillSummary(app, Paula)["balances"][0]["amount"]);
        }

        [Fact]
        public async Task PayBillWithSavedCard()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);

            // 80 with the saved card gives a surcharge of 1.20, so the total is 81.20 and the
            // balance is 250 - 80 = 170. The saved card goes straight to success with no card
            // page.
            PayByCard(app, "80", "Visa XXXX-XXXX-XXXX-4242");

            // With a saved card no provider page opens, so the success screen can be read right
            // away instead of through PayOnCardPage.
            var success = app.Shows<PaymentSuccessViewModel>();
            Assert.Equal("Thank you", success.HeadingText);
            Assert.False(success.DisplaySaveCreditCard);
            var payment = LastPayment(app, Paula);
            // 5101 is the store id of the saved card ending 4242; the direct-debit test with an
            // existing card expects the same id.
            Assert.Equal(("SavedCreditcard", 5101, 81.20m), ((string)payment["paymentMethod"], (int)payment["savedCreditCardId"], (decimal)payment["total"]));
            Assert.Equal(170m, (decimal)BillSummary(app, Paula)["currentBalance"]);
        }

        [Fact]
        public async Task OneOffBankTransferWhileAPaymentIsPending()
        {
            // The seed callback edits the store before the app starts, so the pending flag is
            // already set when the summary loads.
            await using var app = await TestApp.StartAsync(s => s.Customer(Bruce)["paymentSettings"]["futurePaymentsPending"] = true, registered: true);
            OpenPaymentSummary(app, Bruce);
            // With a pending payment no confirmation alert appears before the form, unlike the
            // one-off transfer in the field-length test.
            app.Touch("set EntryValue 180", "do ItemSelectedCommand One-off bank transfer");

            var form = app.Shows<BankAccountDetailsViewModel>();
            // The form is already filled with the customer's saved bank account, so Submit can be
            // pressed with no typing.
            Assert.Equal("12-3456-1234567-001", Items<FormBankAccountEntryViewModel>(app, form)[0].BankAccountNumber);
            app.Touch("do Submit");
            // The warning about a pending payment comes only at Submit. OK goes on with the second
            // payment, and the success screen must then follow.
            Assert.Equal("You already have a payment pending. Do you want to make another payment?", app.Alert().Message);
            app.Tap("OK");

            Assert.Equal("Thank you. Your bank transfer has been set up.", app.Shows<PaymentSuccessViewModel>().HeadingText);
            var payment = LastPayment(app, Bruce);
            Assert.Equal(("BankTransfer", "Pending", "12-3456-1234567-001"), ((string)payment["paymentMethod"], (string)payment["status"], (string)payment["bankAccount"]["bankAccountNumber"]));
            // A transfer is stored as Pending but still takes the current balance to 0.
            Assert.Equal(0m, (decimal)BillSummary(app, Bruce)["currentBalance"]);
        }

        [Fact]
        public async Task SaveCardAfterPayment()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);
            PayByCard(app, "20", "Enter a new card");
            var success = await PayOnCardPage(app, "5555 5555 5555 4444");

            // SaveCreditCardCommand is run on the success screen that PayOnCardPage returned. The
            // same view model is checked after the alert.
            app.Touch("do SaveCreditCardCommand");

            var alert = app.Alert();
            // The alert's neutral button reads Settings. Its text is read by DialogButtonType
            // because the button is not tapped here.
            Assert.Equal(("Your card has been saved.", "Settings"), (alert.Message, alert.GetButtonText((int)DialogButtonType.Neutral)));
            // After saving, the button is disabled, so the same card cannot be saved twice from
            // this screen.
            Assert.False(success.IsSavedCreditCardButtonEnabled);
            // The stored card is masked down to its last four digits and keeps the expiry typed on
            // the card page (default 08/35).
            Assert.Contains(Cards(app, Paula), c => (string)c["cardNumber"] == "XXXX-XXXX-XXXX-4444" && (string)c["cardName"] == "Mastercard" && (string)c["dateExpiry"] == "08/35");
        }

        [Fact]
        public async Task ManageSavedCards()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenSettings(app, Paula);
            app.Touch("do ItemSelectedCommand Manage cards");
            var list = app.Shows<ManageCreditCardListViewModel>();
            // The expired card is still listed in management with Expired beside it. The payment
            // picker in PayByCard leaves it out.
            Assert.Equal(new[] { ("Visa XXXX-XXXX-XXXX-4242", ""), ("Mastercard XXXX-XXXX-XXXX-5100", "Expired") },
                Items<ManageCreditCardItemViewModel>(app, list).Select(c => (c.TitleText, c.ExpiredText)));

            app.Touch("do ItemSelectedCommand Add another card");
            app.Tap("Confirm");
            // successScreen: false because adding a card from settings ends in an alert, not the
            // payment success screen.
            await PayOnCardPage(app, "5555 5555 5555 4444", successScreen: false);
            Assert.Equal("Your card has been added.", app.Alert().Message);
            app.Tap("OK");
            list = app.Shows<ManageCreditCardListViewModel>();
            // The list reloads after OK, so the test waits until it holds the two seeded cards
            // plus the new one.
            app.Phone.WaitFor(() => Items<ManageCreditCardItemViewModel>(app, list).Length == 3);

            app.Touch("do ItemSelectedCommand Mastercard XXXX-XXXX-XXXX-5100");
            app.Shows<ManageCreditCardDetailsViewModel>();
            app.Touch("do ItemSelectedCommand Delete card");
            app.Tap("Confirm");
            Assert.Equal("Your card has been deleted.", app.Alert().Message);
            // The expired card is gone from the store and the added card follows the Visa, so the
            // order shown is the store's array order.
            Assert.Equal(new[] { "XXXX-XXXX-XXXX-4242", "XXXX-XXXX-XXXX-4444" }, Cards(app, Paula).Select(c => (string)c["cardNumber"]));
        }

        [Fact]
        public async Task ReplaceThenDeleteBankAccount()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenSettings(app, Bruce);
            app.Touch("do ItemSelectedCommand Manage bank accounts");
            var manage = app.Shows<ManageBankDetailsViewModel>();
            // The account's detail lines are number, bank name and holder, in that order.
            Assert.Equal(new[] { "12-3456-1234567-001", "ASB", "Bruce Bank" }, Items<FormTextSubTextLineItemViewModel>(app, manage).Select(i => i.ValueText));

            app.Touch("do ItemSelectedCommand Replace bank account");
            // Replacing needs this confirmation; Continue opens an empty bank account form.
            Assert.Equal("Replacing this bank account will remove the current one. Do you want to continue?", app.Alert().Message);
            app.Tap("Continue");
            app.Shows<BankAccountDetailsViewModel>();
            // Sixteen digits pasted at once are stored split 2-4-7-3, here as 02-0100-0123456-001.
            FillBankAccount(app, "0201000123456001", "BNZ", "Bruce Bank");
            Assert.Equal("Your bank account has been replaced.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            Assert.Equal("02-0100-0123456-001", (string)PaymentSettings(app, Bruce)["bankAccountNumber"]);

            // Closes the success screen and returns to the same ManageBankDetailsViewModel
            // instance held in manage.
            app.Touch("do CloseSelf #1");
            app.Shows<ManageBankDetailsViewModel>();
            // The manage screen reloads after the replacement, so the test waits until its first
            // line shows the new number before deleting.
            app.Phone.WaitFor(() => Items<FormTextSubTextLineItemViewModel>(app, manage)[0].ValueText == "02-0100-0123456-001");
            app.Touch("do ItemSelectedCommand Delete bank account");
            app.Tap("Confirm");
            Assert.Equal("Your bank account has been deleted.", app.Alert().Message);
            // Deleting leaves the number as an empty string in the store; the field is not
            // removed.
            Assert.Equal("", (string)PaymentSettings(app, Bruce)["bankAccountNumber"]);
        }

        [Fact]
        public async Task SetUpDirectDebitFromSavedBankAccount()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenDirectDebitOptions(app, Bruce);

            // The bank account option is chosen before Continue; the alert that follows offers the
            // saved account or a new one.
            app.Touch("do BankAccountCommand", "do ContinueCommand");
            Assert.Equal("Use your saved bank account or add a new one?", app.Alert().Message);
            app.Tap("Use saved");
            app.Shows<BankAccountDetailsViewModel>();
            // TouchOnce returns this message when the command is disabled. Here Submit stays off
            // until the terms box is checked.
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            app.Touch("flip IsChecked", "do Submit");

            Assert.Equal("Your direct debit has been set up.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            var directDebit = app.Api.Store.Customer(Bruce)["directDebit"];
            Assert.Equal(("BankAccount", "12-3456-1234567-001"), ((string)directDebit["method"], (string)directDebit["bankAccountNumber"]));
        }

        [Fact]
        public async Task SetUpSmoothPay()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenSettings(app, Bruce);
            app.Touch("do ItemSelectedCommand Set up SmoothPay");
            Assert.Equal("SmoothPay spreads your costs into regular, even payments. Do you want to set it up?", app.Alert().Message);
            app.Tap("Continue");
            var smoothPay = app.Shows<SmoothPayViewModel>();
            // The frequency options load after the screen opens, so the test waits until the view
            // model is set.
            var frequency = app.Phone.WaitFor(() => smoothPay.SelectPaymentFrequencyViewModel);
            Assert.Equal(new[] { "$50.00", "$100.00", "$216.67" }, frequency.SelectableViewModels.Select(o => o.Amount));

            app.Touch("do OnClick #1"); // the first option, weekly
            // Choosing a frequency is not enough: Submit stays disabled until a start date is
            // picked.
            Assert.Equal("SubmitCommand is disabled", app.TouchOnce("do SubmitCommand"));
            // The date view model and its calendar appear only after a frequency is chosen, so the
            // test waits for both.
            var calendar = app.Phone.WaitFor(() => smoothPay.SelectDateViewModel?.CalendarViewModel);
            // The last day open (two digits, so no step number shows it too).
            app.Touch("tap " + calendar.CalendarItems.Last(d => d.IsAvailable).Day, "do SubmitCommand");
            // After the date is submitted the app asks which account to use. Saved account goes on
            // to the bank payment screen with the stored account.
            app.Tap("Saved account");

            app.Shows<SmoothPayBankPaymentViewModel>();
            app.Touch("flip IsChecked", "do Submit");
            // The start date is read back from the calendar after submitting. It appears as
            // dd/MM/yyyy in the message and as yyyy-MM-dd in the store.
            var start = calendar.SelectedDate;
            Assert.Equal($"Your SmoothPay of $50.00 weekly starts on {start:dd/MM/yyyy}.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            var saved = app.Api.Store.Customer(Bruce)["smoothPay"];
            // The app sends the bank name as the branch code.
            Assert.Equal(("Weekly", $"{start:yyyy-MM-dd}", "12-3456-1234567-001", "ASB"),
                ((string)saved["paymentFrequency"], (string)saved["startDate"], (string)saved["bankAccountNumber"], (string)saved["branchCode"]));
        }

        [Fact]
        public async Task AmountMustBeAboveZeroAndBelowAMillion()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);

            // Both 0 and 1000000 are turned down with the same alert before any card picker opens,
            // so each is checked in turn and the alert dismissed.
            foreach (var amount in new[] { "0", "1000000" })
            {
                app.Touch("set EntryValue " + amount, "do ItemSelectedCommand Pay with credit card");
                Assert.Equal("Please enter a valid amount.", app.Alert().Message);
                app.Tap("OK");
            }
            // 999999.99 is the largest amount accepted. Its surcharge is 999999.99 × 0.015 =
            // 14999.99985, which rounds to $15000.00, so the stored total is 1014999.99.
            PayByCard(app, "999999.99", "Enter a new card");
            // Only the provider page is reached; the card is never submitted, yet the payment
            // record with its total already exists.
            app.Shows<PaymentWebViewModel>();
            Assert.Equal(999999.99m + 15000.00m, (decimal)LastPayment(app, Paula)["total"]);
        }

        [Fact]
        public async Task PromptPaymentDiscountIsGivenBackFromTheReinstateAmount()
        {
            // Replaces the bill with one balance of 250 that has a 20 discount to recover if at
            // least 100 is paid. This uses the store overload of BillSummary because the app is
            // not started yet.
            await using var app = await TestApp.StartAsync(s => BillSummary(s, Paula)["balances"] = JsonNode.Parse(
                "[{\"dueDate\":\"2030-06-20T00:00:00Z\",\"amount\":250.0,\"isOverdue\":false,\"isLatestBill\":false,\"minimumPaymentForPPDReinstate\":100.0,\"discounts\":[{\"id\":7,\"recoverableAmount\":20.0}]}]"), registered: true);
            app.LogIn(Paula, "Password1");
            // With a recoverable discount, Pay now first shows the reinstate offer: 100 minus the
            // 20 discount gives 80 to pay.
            app.Touch("do PayNowCommand");
            Assert.Equal("Pay $100.00 now and we will give back your prompt payment discount of $20.00, so you only pay $80.00.", app.Alert().Message);
            app.Tap("Pay now");
            app.Shows<PaymentSummaryViewModel>();

            // 79.99 is one cent below the 80 shown, enough to raise the warning. Cancel keeps the
            // customer on the summary for the retry.
            app.Touch("set EntryValue 79.99", "do ItemSelectedCommand Pay with credit card");
            Assert.Equal("If you pay less than the amount shown, your prompt payment discount will not be given back. Do you want to continue?", app.Alert().Message);
            app.Tap("Cancel");
            PayByCard(app, "80", "Visa XXXX-XXXX-XXXX-4242");

            app.Shows<PaymentSuccessViewModel>();
            Assert.Equal(20m, (decimal)LastPayment(app, Paula)["discountGivenBack"]);
            // Paying 80 gives back the 20 discount, so the balance falls by 100: 250 - 80 - 20 =
            // 150.
            Assert.Equal(150m, (decimal)BillSummary(app, Paula)["currentBalance"]);
        }

        [Fact]
        public async Task BankAccountNeedsItsFieldLengthsAndTermsThenAValidNumber()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);
            app.Touch("set EntryValue 50", "do ItemSelectedCommand One-off bank transfer");
            // On the way from the summary, the one-off transfer asks for confirmation first, as
            // the customer has no saved account.
            Assert.Equal("This is a one-off bank transfer, not a direct debit. The bank account you enter will be saved for your next payments. Do you want to continue?", app.Alert().Message);
            app.Tap("Confirm");
            var form = app.Shows<BankAccountDetailsViewModel>();
            // Text #1 and #2 are the bank name and account holder fields, and flip IsChecked ticks
            // the terms box.
            app.Touch("set Text #1 Kiwibank", "set Text #2 Paula Card", "flip IsChecked");

            // Bank 2 digits, branch 4, account 7 and suffix 2 are the lengths that enable Submit.
            // The account and suffix below start one digit short to show that each is needed.
            Type(app, "BankValueText", "99");
            Type(app, "BranchValueText", "0001");
            Type(app, "AccountValueText", "000001");
            Type(app, "SuffixValueText", "0");
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            Type(app, "AccountValueText", "0000001");
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            Type(app, "SuffixValueText", "00");
            // All lengths are now met with the terms ticked. Unticking them below disables Submit
            // again, so both conditions are required.
            Assert.True(form.IsSubmitButtonEnabled);
            app.Touch("flip IsChecked");
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));

            app.Touch("flip IsChecked", "do Submit");
            // The lengths are right but this number, with bank 99, is refused at Submit with an
            // alert and nothing is stored.
            Assert.Equal("Please enter a valid bank account number.", app.Alert().Message);
            app.Tap("OK");
            app.Touch("set SuffixValueText 01", "set SuffixValueText 00"); // a digit typed over keeps the other fields
            // Changing only the bank digits to 38 makes the number valid. The other fields keep
            // their values from before.
            Type(app, "BankValueText", "38");
            app.Touch("do Submit");

            Assert.Equal("Thank you. Your bank transfer has been set up and your bank account has been saved.", app.Shows<PaymentSuccessViewModel>().HeadingText);
            // The two-digit suffix 00 is stored as 000. The transfer also sets
            // futurePaymentsPending, which blocks replacing this account later.
            Assert.Equal(("38-0001-0000001-000", "Kiwibank", true), ((string)PaymentSettings(app, Paula)["bankAccountNumber"], (string)PaymentSettings(app, Paula)["bankName"], (bool)PaymentSettings(app, Paula)["futurePaymentsPending"]));
        }

        [Fact]
        public async Task DeclinedCardShowsTheGeneralError()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);
            PayByCard(app, "100", "Enter a new card");

            // This card number is declined by the provider page. The app shows its general error
            // instead of a success screen.
            await PayOnCardPage(app, "4111 1111 1111 1112", successScreen: false);

            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            Assert.Equal("Failed", (string)LastPayment(app, Paula)["status"]);
            // The failed payment is recorded but the balance stays at the seeded 250.
            Assert.Equal(250m, (decimal)BillSummary(app, Paula)["currentBalance"]);
        }

        [Fact]
        public async Task SavingACardAlreadySavedShowsTheServerMessage() // 406
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenPaymentSummary(app, Paula);
            PayByCard(app, "20", "Enter a new card");
            // The same card as the saved one, entered with a different expiry. The payment goes
            // through, but saving is then refused.
            await PayOnCardPage(app, "4242 4242 4242 4242", "12/39");

            app.Touch("do SaveCreditCardCommand");

            Assert.Equal("This card is already saved.", app.Alert().Message);
            // Still the seeded two cards, so the refused save added nothing.
            Assert.Equal(2, Cards(app, Paula).Count);
        }

        [Fact]
        public async Task PendingPaymentKeepsTheBankAccount()
        {
            await using var app = await TestApp.StartAsync(s => s.Customer(Bruce)["paymentSettings"]["futurePaymentsPending"] = true, registered: true);
            OpenSettings(app, Bruce);
            app.Touch("do ItemSelectedCommand Manage bank accounts");
            var manage = app.Shows<ManageBankDetailsViewModel>();

            // While a payment is pending the account cannot be replaced, and the API refuses to delete it.
            Assert.Equal(new[] { "Delete bank account" }, Items<FormButtonLineItemViewModel>(app, manage).Select(i => i.TitleText));
            // The delete option is offered while a payment is pending, but the request fails and
            // shows its own error.
            app.Touch("do ItemSelectedCommand Delete bank account");
            app.Tap("Confirm");
            Assert.Equal("We could not delete your bank account. Please try again later.", app.Alert().Message);
        }

        [Fact]
        public async Task AddBankAccount()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenSettings(app, Paula);
            app.Touch("do ItemSelectedCommand Manage bank accounts");
            app.Shows<ManageBankDetailsViewModel>();
            app.Touch("do ItemSelectedCommand Add a bank account");
            // This warning tells the customer that adding an account does not set up a direct
            // debit; Confirm opens the empty form.
            Assert.Equal("This bank account will be saved for your payments. It will not be used for a direct debit unless you set one up. Do you want to continue?", app.Alert().Message);
            app.Tap("Confirm");

            app.Shows<BankAccountDetailsViewModel>();
            FillBankAccount(app, "0301000765432100", "Westpac", "Paula Card");

            Assert.Equal("Your bank account has been added.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            // Sixteen pasted digits are stored as 03-0100-0765432-100, the same 2-4-7-3 split as
            // in the replace test.
            Assert.Equal("03-0100-0765432-100", (string)PaymentSettings(app, Paula)["bankAccountNumber"]);
        }

        [Fact]
        public async Task DirectDebitByExistingCardSkipsExpiredCards()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenDirectDebitOptions(app, Paula);
            app.Touch("do CreditCardCommand", "do ContinueCommand");
            app.Tap("Use saved");
            // The radio list holds the saved cards in store order, so cards[1] is the expired
            // card.
            var cards = Items<ChooseCreditCardRadioViewModel>(app, app.Shows<DirectDebitChooseExistingTCViewModel>());
            // The terms box is ticked first, so a disabled Submit below can only come from having
            // no card selected.
            app.Touch("flip IsChecked", "do ItemSelectedCommand Mastercard XXXX-XXXX-XXXX-5100");

            // Tapping the expired card does not select it.
            Assert.Equal(("Expired", false), (cards[1].ExpiredText, cards[1].IsSelected));
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            app.Touch("do ItemSelectedCommand Visa XXXX-XXXX-XXXX-4242", "do Submit");

            Assert.Equal("Your bills will be charged to Visa XXXX-XXXX-XXXX-4242 by direct debit.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            // The stored direct debit points at the Visa by its id, 5101, the same id the
            // saved-card payment used.
            Assert.Equal(5101, (int)app.Api.Store.Customer(Paula)["directDebit"]["userCreditCardId"]);
        }

        [Fact]
        public async Task DirectDebitByNewCard()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenDirectDebitOptions(app, Paula);
            app.Touch("do CreditCardCommand", "do ContinueCommand");
            app.Tap("Add new");
            app.Shows<DirectDebitAddNewTCViewModel>();
            // The terms must be ticked before Submit. Confirm then opens the provider page to
            // capture the new card.
            app.Touch("flip IsChecked", "do Submit");
            app.Tap("Confirm");

            // No payment success screen here: once the card is captured, the direct debit success
            // message follows instead.
            await PayOnCardPage(app, "5555 5555 5555 4444", successScreen: false);

            Assert.Equal("Your bills will be charged to Mastercard XXXX-XXXX-XXXX-4444 by direct debit.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            Assert.Contains(Cards(app, Paula), c => (string)c["cardNumber"] == "XXXX-XXXX-XXXX-4444");
        }

        [Fact]
        public async Task DirectDebitStillBeingProcessedShowsTheServerMessage() // 502
        {
            // Seeds a direct debit already pending, so the request made after Continue is refused
            // by the server.
            await using var app = await TestApp.StartAsync(s => s.Customer(Bruce)["directDebit"] = new JsonObject { ["method"] = "BankAccount", ["status"] = "Pending" }, registered: true);
            OpenSettings(app, Bruce);
            app.Touch("do ItemSelectedCommand Set up direct debit");
            app.Tap("Continue");

            Assert.Equal("Your last direct debit request is still being processed. Please try again in a few days.", app.Alert().Message);
        }

        // Logs in and opens Pay now on the dashboard's balance card.
        static void OpenPaymentSummary(TestApp app, string email)
        {
            // Every test customer is seeded with the same password.
            app.LogIn(email, "Password1");
            app.Touch("do PayNowCommand");
            // Shows fails the test unless the payment summary is the screen showing.
            app.Shows<PaymentSummaryViewModel>();
        }

        // Logs in and opens Settings from the dashboard's menu drawer.
        static void OpenSettings(TestApp app, string email)
        {
            app.LogIn(email, "Password1");
            // The hamburger icon opens the drawer, and the Settings action in it opens the
            // settings screen.
            app.Touch("tap hamburger_menu_icon", "do Action Settings");
            app.Shows<SettingsViewModel>();
        }

        static void OpenDirectDebitOptions(TestApp app, string email)
        {
            OpenSettings(app, email);
            app.Touch("do ItemSelectedCommand Set up direct debit");
            // This replace warning appears every time, whether a direct debit exists or not.
            Assert.Equal("If you already have a direct debit set up, a new one will replace it. Do you want to continue?", app.Alert().Message);
            app.Tap("Continue");
            var options = app.Shows<DirectDebitOptionsViewModel>();
            // The title is set after the screen shows, so callers wait for it before choosing an
            // option.
            app.Phone.WaitFor(() => options.Title == "Set up direct debit");
        }

        // Pay with credit card: the picker lists the unexpired saved cards and a new card; then the surcharge is confirmed.
        static void PayByCard(TestApp app, string amount, string choice)
        {
            app.Touch("set EntryValue " + amount, "do ItemSelectedCommand Pay with credit card");
            // The picker is the newest alert with a list of items. Alerts without items, such as
            // earlier messages, are passed over.
            var picker = app.Phone.WaitFor(() => app.Phone.Dialogs.OfType<AlertDialog>().LastOrDefault(d => d.Items != null));
            // Only the unexpired Visa and Enter a new card are listed, so every caller must log in
            // as Paula, the customer with that set of cards.
            Assert.Equal(new[] { "Visa XXXX-XXXX-XXXX-4242", "Enter a new card" }, picker.Items);
            app.Tap(choice);
            // 1.5% of the amount, parsed and formatted with the invariant culture so the decimal
            // point does not depend on the device. The $ in the format is a literal; for example
            // 20 gives $0.30.
            var surcharge = (decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture) * 0.015m).ToString("$0.00", System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal($"A credit card surcharge of {surcharge} (1.5%) will be added to this payment. Do you want to continue?", app.Alert().Message);
            app.Tap("Continue");
        }

        // The provider's page in the PaymentWebView: the user submits a card, the page redirects to the success or failure
        // address (https, else the PaymentWebViewClient would send it to the browser), and the app's client hands that to
        // the view model once the page has loaded. Gives the Payment success screen if one is expected.
        static Task<PaymentSuccessViewModel> PayOnCardPage(TestApp app, string cardNumber, string expiry = "08/35", bool successScreen = true)
        {
            // Shows fails unless the provider page is showing, so this helper needs the surcharge
            // to have been confirmed first.
            app.Shows<PaymentWebViewModel>();
            // The card holder's name is fixed; only the card number and expiry differ between
            // tests.
            app.Touch($"submit cardNumber=\"{cardNumber}\" expiry={expiry} cardHolderName=\"Card Holder\"");
            // Works synchronously and wraps the result in a task. With successScreen false it
            // gives null, and callers check an alert or other screen instead.
            return Task.FromResult(successScreen ? app.Shows<PaymentSuccessViewModel>() : null);
        }

        // Types into a field a character at a time, as the keyboard does.
        static void Type(TestApp app, string field, string text)
            => app.Touch(Enumerable.Range(0, text.Length + 1).Select(i => $"set {field} {text.Substring(0, i)}").ToArray());

        // Pastes the account number into the form's bank field, fills the names, accepts the terms and submits.
        static void FillBankAccount(TestApp app, string digits, string bank, string holder)
            => app.Touch("set BankValueText " + digits, "set Text #1 " + bank, "set Text #2 " + holder, "flip IsChecked", "do Submit");

        /// <summary>
        /// The lambda gives null instead of an empty array, so this waits until the sections exist
        /// and hold at least one item of type T. The result is never empty.
        /// </summary>
        static T[] Items<T>(TestApp app, BaseModalFormViewModel form) where T : FormSectionItemViewModel
            => app.Phone.WaitFor(() => form.Sections?.SelectMany(s => s.Items).OfType<T>().ToArray() is { Length: > 0 } items ? items : null);

        /// <summary>
        /// The first account's bill summary. This overload takes the store so seed callbacks can
        /// use it before the app exists.
        /// </summary>
        static JsonNode BillSummary(CustomerApi.Store store, string email) => store.Customer(email)["accounts"][0]["dashboard"]["billSummary"];

        static JsonNode BillSummary(TestApp app, string email) => BillSummary(app.Api.Store, email);

        /// <summary>
        /// The newest payment is the last entry of the customer's payments array.
        /// </summary>
        static JsonNode LastPayment(TestApp app, string email) => app.Api.Store.Customer(email)["payments"].AsArray().Last();

        /// <summary>
        /// Returns the live stored array, so its count and order reflect every add and delete made
        /// through the app.
        /// </summary>
        static JsonArray Cards(TestApp app, string email) => app.Api.Store.Customer(email)["creditCards"].AsArray();

        static JsonNode PaymentSettings(TestApp app, string email) => app.Api.Store.Customer(email)["paymentSettings"];
    }
}
