// Internet top-up and change of plan, wireless broadband top-up and change of plan, and ordering LPG
// bottles, as Ivy Internet (customer 520002, account 1200002), whose products are seeded in data.json (the account's
// "dashboard", with "internetOptions", "wirelessPlans" and "lpgOptions" beside it).
using System.Text.Json.Nodes;
using CustomerApi;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Internet;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using Xunit;

namespace CustomerMobile.Tests
{
    /// <summary>
    /// Every test here logs in as the one customer in Ivy, and all store helpers read that
    /// customer's first account.
    /// </summary>
    public class ProductTests
    {
        const string Ivy = "ivy.internet@example.com";

        [Fact]
        public async Task InternetTopUpAddsData()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // LogIn gives back the dashboard view model, and Page picks its one Internet page.
            var internet = Page<InternetPagedViewModel>(app.LogIn(Ivy, "Password1"));
            // 40 of 100GB used leaves 60 available, which the queued top-up test below sees
            // unchanged.
            Assert.Equal(("40.00", "used of 100.00GB", true, true), (internet.DataUsedText, internet.DataCapText, internet.IsTopUpAvailable, internet.IsChangePlanAvailable));

            var success = TopUp(app, "10GB top-up");
            Assert.Equal("Buy a 10GB top-up for $10.00?", success.Confirmation);
            Assert.Equal("Your top-up has been added.", success.Screen.SuccessMessage.Message);
            // 60 available + 10 from the top-up = 70. The cap shown becomes 110GB.
            Assert.Equal(70, Internet(app.Api.Store)["totalAvailable"].GetValue<decimal>());

            app.Touch("tap toolbar_back_button");
            // The dashboard refreshes after going back, so the test waits for the new cap instead
            // of reading it at once.
            app.Phone.WaitFor(() => Page<InternetPagedViewModel>(app.Shows<DashboardViewModel>()).DataCapText == "used of 110.00GB");
        }

        [Fact]
        public async Task AQueuedInternetTopUpSaysItWillBeAddedShortly()
        {
            await using var app = await TestApp.StartAsync(registered: true);

            app.LogIn(Ivy, "Password1");
            var success = TopUp(app, "50GB top-up");

            Assert.Equal("Your top-up request has been received and will be added shortly.", success.Screen.SuccessMessage.Message);
            // A queued top-up does not change the available data: it stays 60 and the pack waits
            // as the one pending top-up.
            Assert.Equal(60, Internet(app.Api.Store)["totalAvailable"].GetValue<decimal>());
            Assert.Single(app.Api.Store.Customer(Ivy)["accounts"][0]["internetOptions"][0]["pendingTopUps"].AsArray());
        }

        [Fact]
        public async Task WithNoInternetTopUpPacksTheErrorShowsAndTheScreenCloses()
        {
            // Empties the top-up packs before the app starts, so loading the top-up screen fails.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => InternetOptions(store)["topUpPacks"] = new JsonArray());
            var dashboard = app.LogIn(Ivy, "Password1");

            app.Touch("do TopUpButtonCommand");
            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            app.Tap("OK");
            // After OK the top-up screen closes and the same dashboard instance is showing again.
            Assert.Same(dashboard, app.Shows<DashboardViewModel>());
        }

        [Fact]
        public async Task InternetPlanIsChanged()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var internet = Page<InternetPagedViewModel>(app.LogIn(Ivy, "Password1"));

            app.Touch("do ChangePlanButtonCommand");
            // Loaded waits until the form's sections exist, as Item and Items here do not wait.
            var change = Loaded(app, app.Shows<InternetChangePlanViewModel>());
            Assert.Equal(("Fibre 100GB", "$69.00 per month"), (Item<FormCurrentInternetPlanLineItemViewModel>(change).PlanDataText, Item<FormCurrentInternetPlanLineItemViewModel>(change).PlanPricingText));
            var plan = Items<InternetPlanViewModel>(change).Single(); // the current plan is not offered
            Assert.Equal(("Fibre Unlimited", "$89"), (plan.TitleText, plan.ValueText));

            Assert.Equal("Change your plan to Fibre Unlimited for $89 per month?", Confirm(app, "Fibre Unlimited"));
            Assert.Equal("Your plan has been changed.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            Assert.Equal(("Fibre Unlimited", 89m), ((string)Internet(app.Api.Store)["description"], Internet(app.Api.Store)["monthlyPrice"].GetValue<decimal>()));
            // The store's selected flags swap: the old plan is now false and the new one true.
            Assert.Equal(new[] { false, true }, InternetOptions(app.Api.Store)["plans"].AsArray().Select(p => p["selected"].GetValue<bool>()));
        }

        [Fact]
        public async Task WithNoOtherInternetPlansTheCustomerIsAskedToCall()
        {
            // Removes the second plan, leaving only the current one, so no other plan can be
            // offered.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => InternetOptions(store)["plans"].AsArray().RemoveAt(1));
            var dashboard = app.LogIn(Ivy, "Password1");

            app.Touch("do ChangePlanButtonCommand");
            Assert.Equal("We could not get the available plans. Please call us to change your plan.", app.Alert().Message);
            app.Tap("Call us");

            Assert.Same(dashboard, app.Shows<DashboardViewModel>());
            // Call us closes the screen and opens the dialler with a tel: link; the test waits
            // until such an intent is recorded.
            Assert.StartsWith("tel:", app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault())?.Data?.ToString());
        }

        [Fact]
        public async Task WirelessBroadbandTopUpUsesOneOfTheMonthsTopUps()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var wireless = Page<WirelessBroadbandPagedViewModel>(app.LogIn(Ivy, "Password1"));
            // Two top-ups are left at the start. One is used below, leaving one, and the top-up
            // stays available.
            Assert.Equal(("Add 20GB", "2 top-ups left this month"), (wireless.TopUpButtonText, wireless.NextAvailableTopUpDate));

            // Swiping to the Wireless Broadband page makes its top-up button the one the command
            // reaches.
            app.Touch("swipe Wireless Broadband", "do TopUpButtonCommand");
            Assert.Equal("Add 20GB of data for $15?", app.Alert().Message);
            app.Tap("Add data");

            var success = app.Shows<SuccessMessageViewModel>();
            Assert.Equal("20GB has been added to your plan.\n\nIt is ready to use in a few minutes.", success.SuccessMessage.Message);
            app.Phone.WaitFor(() => wireless.NextAvailableTopUpDate == "1 top-up left this month");
            Assert.True(wireless.IsTopUpAvailable);
            var stored = Wireless(app.Api.Store);
            // The remaining count drops from 2 to 1, and the pack is stored as the first active
            // top-up.
            Assert.Equal((1, "WBTP-20"), (stored["remainingTopUps"].GetValue<int>(), (string)stored["activeTopUps"][0]["dataPackId"]));
        }

        [Fact]
        public async Task WirelessBroadbandTopUpIsOfferedOnlyWhileAvailable()
        {
            // Starts with one top-up left, so the one used below is the month's last.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => Wireless(store)["remainingTopUps"] = 1);
            var wireless = Page<WirelessBroadbandPagedViewModel>(app.LogIn(Ivy, "Password1"));

            app.Touch("swipe Wireless Broadband", "do TopUpButtonCommand");
            app.Tap("Add data");
            app.Phone.WaitFor(() => !wireless.IsTopUpAvailable); // the last top-up of the month is used
            app.Shows<SuccessMessageViewModel>();
            app.Touch("tap toolbar_back_button");
            app.Shows<DashboardViewModel>();

            app.Touch("swipe Wireless Broadband", "do TopUpButtonCommand");
            // A dialog that never opens cannot be waited for, so the test lets the app settle,
            // then checks that none appeared.
            app.Phone.WaitUntilQuiet(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(5));
            Assert.Empty(app.Phone.Dialogs);
            // Only the first top-up is stored; the second tap made no request.
            Assert.Single(Wireless(app.Api.Store)["activeTopUps"].AsArray());
        }

        [Fact]
        public async Task ARefusedWirelessBroadbandTopUpShowsTheError()
        {
            // With none left the page shows the next date, yet the button still asks to add data,
            // and the server refuses the request.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => Wireless(store)["remainingTopUps"] = 0);
            var wireless = Page<WirelessBroadbandPagedViewModel>(app.LogIn(Ivy, "Password1"));
            Assert.Equal("Your next top-up is available on 1 July", wireless.NextAvailableTopUpDate);

            app.Touch("swipe Wireless Broadband", "do TopUpButtonCommand");
            app.Tap("Add data");

            app.Phone.WaitFor(() => app.Alert().Message == "Something went wrong. Please try again later.");
            Assert.Empty(Wireless(app.Api.Store)["activeTopUps"].AsArray());
        }

        [Fact]
        public async Task WirelessBroadbandPlanIsChanged()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Ivy, "Password1");

            app.Touch("swipe Wireless Broadband", "do ChangePlanButtonCommand");
            var change = app.Shows<WirelessBroadbandChangePlanViewModel>();
            // The current Wireless 60GB plan is not in the list; only the other two are offered.
            Assert.Equal(new[] { "Wireless 120GB", "Wireless Endless" }, Items<WirelessBroadbandPlanViewModel>(change).Select(p => p.TitleText));

            Assert.Equal("Change your plan to Wireless 120GB for $75.00 per month?", Confirm(app, "Wireless 120GB"));
            Assert.Equal("Your plan has been changed.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            var stored = Wireless(app.Api.Store);
            Assert.Equal("Wireless 120GB", (string)stored["description"]);
            // After the change the old 60GB plan joins the other available plans, and the new plan
            // leaves them.
            Assert.Equal(new[] { "WB-60", "WB-ENDLESS" }, stored["otherAvailableServicePlans"].AsArray().Select(p => (string)p["id"]));
        }

        [Fact]
        public async Task AFailedWirelessBroadbandPlanChangeShowsTheError()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Ivy, "Password1");
            app.Touch("swipe Wireless Broadband", "do ChangePlanButtonCommand");
            app.Shows<WirelessBroadbandChangePlanViewModel>();
            app.Api.Store.Customer(Ivy)["accounts"][0]["wirelessPlans"][0]["plans"].AsArray().RemoveAt(1); // withdrawn meanwhile

            // The plan is still listed on screen, so it can be chosen, but the request for it
            // fails.
            Confirm(app, "Wireless 120GB");

            app.Phone.WaitFor(() => app.Alert().Message == "We could not change your plan. Please try again later.");
            // The failed change leaves the stored plan as it was.
            Assert.Equal("Wireless 60GB", (string)Wireless(app.Api.Store)["description"]);
        }

        [Fact]
        public async Task LpgOrderBecomesTheLastOrder()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var lpg = Page<LpgPagedViewModel>(app.LogIn(Ivy, "Password1"));
            // Seeded with 2 bottles on the last order and that order's date.
            Assert.Equal(("2", "10/03/2025"), (lpg.BottlesOrderedAmount, lpg.LastOrderDate));

            app.Touch("swipe Home LPG", "do TopUpButtonCommand");
            var order = Loaded(app, app.Shows<LpgTopUpViewModel>());
            // The cancellation fee notice is the footer of the form's first section.
            Assert.Equal("A cancellation fee of $25 applies if you cancel after your delivery has been arranged.", order.Sections[0].FooterText);
            var one = Items<LpgTopUpPackViewModel>(order).First();
            Assert.Equal(("1 x 45kg bottle", "$120.00"), (one.TitleText, one.ValueText));

            Assert.Equal("Order 1 LPG bottle at a cost of $120.00?", Confirm(app, "1 x 45kg bottle"));
            Assert.Equal("Your LPG order has been placed.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            var account = app.Api.Store.Customer(Ivy)["accounts"][0];
            // The order keeps the delivery instructions already stored on the account, which the
            // test never types.
            Assert.Equal((1, "Bottles are by the side gate"), (account["lpgOrders"][0]["quantity"].GetValue<int>(), (string)account["lpgOrders"][0]["specialDeliveryInstructions"]));
            // The dashboard's bottle count takes the new order's quantity, 1, in place of the
            // seeded 2.
            Assert.Equal(1, account["dashboard"]["products"]["bottledGas"][0]["quantity"].GetValue<int>());

            app.Touch("tap toolbar_back_button");
            // The new order's date shows as today in the Pacific/Auckland time zone, in dd/MM/yyyy
            // form.
            var today = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "Pacific/Auckland").ToString("dd/MM/yyyy");
            app.Phone.WaitFor(() => Page<LpgPagedViewModel>(app.Shows<DashboardViewModel>()) is { BottlesOrderedAmount: "1" } page && page.LastOrderDate == today);
        }

        [Fact]
        public async Task AFailedLpgOrderShowsTheError()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Ivy, "Password1");
            app.Touch("swipe Home LPG", "do TopUpButtonCommand");
            Loaded(app, app.Shows<LpgTopUpViewModel>());
            // Removes the first option after the form has loaded, so the screen still offers it
            // but the order is refused.
            app.Api.Store.Customer(Ivy)["accounts"][0]["lpgOptions"][0]["options"].AsArray().RemoveAt(0); // no longer offered

            Confirm(app, "1 x 45kg bottle");

            app.Phone.WaitFor(() => app.Alert().Message == "We could not place your order. Please try again later.");
            Assert.Empty(app.Api.Store.Customer(Ivy)["accounts"][0]["lpgOrders"].AsArray());
        }

        /// <summary>
        /// The first product of the given kind on the customer's first account dashboard.
        /// </summary>
        static JsonNode Products(Store store, string kind) => store.Customer(Ivy)["accounts"][0]["dashboard"]["products"][kind][0];

        static JsonNode Internet(Store store) => Products(store, "internet");

        static JsonNode Wireless(Store store) => Products(store, "wirelessBroadband");

        static JsonNode InternetOptions(Store store) => store.Customer(Ivy)["accounts"][0]["internetOptions"][0];

        /// <summary>
        /// Single fails the test unless exactly one page of that type is on the dashboard.
        /// </summary>
        static T Page<T>(DashboardViewModel dashboard) => dashboard.PagedViewModels.OfType<T>().Single();

        /// <summary>
        /// Gives back the same form once its sections exist; returning null until then keeps the
        /// wait going.
        /// </summary>
        static T Loaded<T>(TestApp app, T form) where T : BaseModalFormViewModel => app.Phone.WaitFor(() => form.Sections != null ? form : null);

        /// <summary>
        /// Opens the top-up screen from the Internet page, chooses the pack and confirms. It
        /// returns the confirm question with the success screen that follows.
        /// </summary>
        static (string Confirmation, SuccessMessageViewModel Screen) TopUp(TestApp app, string pack)
        {
            app.Touch("do TopUpButtonCommand");
            app.Shows<InternetTopUpViewModel>();
            var confirmation = Confirm(app, pack);
            return (confirmation, app.Shows<SuccessMessageViewModel>());
        }

        // Chooses the item that shows this text, submits and confirms, as the user does; gives the question that was confirmed.
        static string Confirm(TestApp app, string item)
        {
            app.Touch("do ItemSelectedCommand " + item, "do Submit");
            var question = app.Alert().Message;
            app.Tap("Confirm");
            return question;
        }

        /// <summary>
        /// First throws if there is no item of type T, so the form must have loaded first.
        /// </summary>
        static T Item<T>(BaseModalFormViewModel form) => Items<T>(form).First();

        /// <summary>
        /// Unlike the payment tests' helper this does not wait, and Sections must already be set,
        /// as after Loaded.
        /// </summary>
        static IEnumerable<T> Items<T>(BaseModalFormViewModel form) => form.Sections.SelectMany(s => s.Items).OfType<T>();
    }
}
