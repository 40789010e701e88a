// The dashboard, switching account, the prompt-payment discount, transaction history, bill PDF and breakdown,
// understanding your bill, the wireless-broadband top-up summary, the menu, past bills and a pending customer.
// Jane (customer 500001) has the accounts Home (1000001: mobile, internet, power, gas; a prompt-payment discount to get
// back) and Bach (5000101: wireless broadband, LPG); Pat (pending@example.com) is a pending customer with no accounts.
using System.Text.Json.Nodes;
using Android.App;
using CustomerApi;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile;
using CustomerMobile.Core.ViewModels.Dashboard.Onboarding;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Views.Dashboard;
using MvvmCross.Platforms.Android.Views.Fragments;
using Xunit;

namespace CustomerMobile.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// Logs in on the first account, Home, and checks its four product pages, the balance card,
        /// the bill breakdown and the message badge. It then checks that pausing and resuming the
        /// dashboard reloads it from the API, and that with the network off the offline alert shows
        /// instead.
        /// </summary>
        [Fact]
        public async Task DashboardShowsAPagePerProductTheBalancesAndTheMessageBadge()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();

            Assert.Equal("Home", dashboard.Title);
            Assert.Equal(new[] { typeof(MobilePagedViewModel), typeof(InternetPagedViewModel), typeof(PowerPagedViewModel), typeof(ReticulatedGasPagedViewModel) },
                dashboard.PagedViewModels.Select(p => p.GetType()));
            var balance = Card<BalanceSummaryCardViewModel>(dashboard);
            Assert.Equal("245.30", balance.CurrentBalance);
            Assert.Equal(new[] { "Due 20/07/2025 $180.30", "Due 20/06/2025 $65.00" }, balance.Items.Select(i => $"{i.AccountDueTitle} {i.AccountDueAmount}"));
            Assert.Equal(new[] { false, true }, balance.Items.Select(i => i.IsOverDue));
            // Look gives the texts on screen joined by " | ", so this checks the order of the
            // balance card's texts. The $18.03 saving is a tenth of the $180.30 due on 20/07/2025,
            // and the $65.00 line is marked overdue.
            Assert.Contains("Pay now | $180.30 | $18.03 | Includes prompt payment savings of | Due 20/07/2025 | $65.00 | overdue | Due 20/06/2025 | Bill", app.Phone.Look());
            var bill = Card<BillBreakdownsCardViewModel>(dashboard).Items[0];
            Assert.Equal(new[] { "Power $120.10", "Gas $60.20" }, bill.Items.Select(p => $"{p.Title} {p.Amount}"));
            // Before the due date the bill costs its total less the prompt-payment saving, 180.30
            // - 18.03 = 162.27; after it, the full 180.30.
            Assert.Equal(("$162.27", "$180.30"), (bill.AmountDueBeforeDueDate, bill.AmountDueAfterDueDate));
            Assert.Equal("3", dashboard.UnreadMessageCount);
            Assert.True(dashboard.HasImportantMessages);

            // Back in the app later, the dashboard reloads from the API.
            Dashboard(app, 1000001)["billSummary"]["currentBalance"] = 100.5;
            // The store is edited before the return and the reload runs on its own, so the test
            // polls for "100.50" instead of asserting at once. That is the 100.5 set above, shown
            // with two decimals.
            ReturnToApp(app);
            app.Phone.WaitFor(() => Card<BalanceSummaryCardViewModel>(dashboard).CurrentBalance == "100.50");

            // Offline, it says so instead.
            try
            {
                // The network is switched through Touch commands, and the finally turns it back on
                // even when the alert assertion fails.
                app.Touch("network off");
                ReturnToApp(app);
                Assert.Equal(("No internet connection", "Please check your connection and try again."), (app.Alert().Title, app.Alert().Message));
            }
            finally { app.Touch("network on"); }
        }

        /// <summary>
        /// Before the app starts, the seed marks every existing message as received and adds 100
        /// unreceived low-priority offers with ids 1 to 100. A count over 99 shows as "...", and
        /// with no important message among them there is no important mark. Once the store marks
        /// them all received, a return to the app empties the badge, so here the badge follows the
        /// messages not yet received.
        /// </summary>
        [Fact]
        public async Task MessageBadgeShowsTheNewMessagesAndDotsAbove99()
        {
            await using var app = await TestApp.StartAsync(registered: true, seed: store =>
            {
                var messages = store.Customer(TestApp.Jane)["messages"].AsArray();
                foreach (var message in messages) message["received"] = true;
                for (var id = 1; id <= 100; id++)
                    messages.Add(new JsonObject { ["id"] = id, ["subject"] = "Offer", ["priority"] = "Low", ["read"] = false, ["actions"] = new JsonArray() });
            });
            var dashboard = app.LogIn();
            Assert.Equal("...", dashboard.UnreadMessageCount);
            Assert.False(dashboard.HasImportantMessages);

            foreach (var message in app.Api.Store.Customer(TestApp.Jane)["messages"].AsArray()) message["received"] = true;
            ReturnToApp(app);
            app.Phone.WaitFor(() => dashboard.UnreadMessageCount == "");
        }

        /// <summary>
        /// Choosing Bach replaces the pages with its wireless-broadband and LPG pages plus a
        /// TrackYourOrderPagedViewModel page, and the balance with Bach's. After a restart the app
        /// opens on Bach again, so the choice outlives the restart.
        /// </summary>
        [Fact]
        public async Task SwitchingAccountShowsItsProductsAndTheAppKeepsIt()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();

            SwitchTo(app, dashboard, "Bach");

            Assert.Equal(new[] { typeof(WirelessBroadbandPagedViewModel), typeof(LpgPagedViewModel), typeof(TrackYourOrderPagedViewModel) },
                dashboard.PagedViewModels.Select(p => p.GetType()));
            Assert.Equal("89.90", Card<BalanceSummaryCardViewModel>(dashboard).CurrentBalance);
            // The switcher items follow the account order Home, Bach, and only Bach's is selected.
            Assert.Equal(new[] { false, true }, dashboard.AccountSwitcherItems.Select(i => i.IsSelected));

            app.Restart();
            Assert.Equal("Bach", app.Shows<DashboardViewModel>().Title);
        }

        /// <summary>
        /// The seed removes Bach's dashboard from the store so that loading it fails. Choosing Home
        /// while on Home only closes the switcher. Choosing Bach fails, and the title and pages
        /// stay Home's.
        /// </summary>
        [Fact]
        public async Task ChoosingTheSameAccountOrOneThatFailsToLoadKeepsTheAccount()
        {
            await using var app = await TestApp.StartAsync(registered: true, seed: store =>
                store.Customer(TestApp.Jane)["accounts"][1].AsObject().Remove("dashboard"));
            var dashboard = app.LogIn();
            var pages = dashboard.PagedViewModels;

            app.Touch("do AccountSwitcherSelectedCommand");
            Assert.True(dashboard.DisplayAccountSwitcher);
            app.Touch("do ChangeAccountCommand Home");
            Assert.False(dashboard.DisplayAccountSwitcher);
            // Assert.Same checks the list instance itself, so it proves that no reload replaced
            // the pages.
            Assert.Same(pages, dashboard.PagedViewModels);

            app.Touch("do AccountSwitcherSelectedCommand", "do ChangeAccountCommand Bach");
            // The failed load is only settled once IsRefreshing drops back to false, hence the
            // wait before the title is checked.
            app.Phone.WaitFor(() => !dashboard.IsRefreshing);
            Assert.Equal("Home", dashboard.Title);
            Assert.Same(pages, dashboard.PagedViewModels);
        }

        /// <summary>
        /// Home has $65.00 overdue, and the discount given back here is $6.50, a tenth of it. After
        /// "Pay now" in the alert, the payment form starts at 65.00 - 6.50 = 58.50.
        /// </summary>
        [Fact]
        public async Task PayNowAndSaveOpensThePaymentForTheMinimumReinstateAmount()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            var card = Card<PromptPaymentDiscountCardViewModel>(dashboard);
            Assert.Equal(("$65.00", "Pay now and save $6.50"), (card.OverdueAmount, card.PayNowAndSaveTitle));

            app.Touch("do PayNowAndSaveCommand");
            Assert.Equal("Pay $65.00 now and we will give back your prompt payment discount of $6.50, so you only pay $58.50.", app.Alert().Message);
            app.Tap("Pay now");

            Assert.Equal("$58.50", AmountToPay(app));
        }

        /// <summary>
        /// Pay now first asks about the discount. After "Pay now" the form offers the $245.30
        /// balance less the $6.50 discount, 245.30 - 6.50 = 238.80.
        /// </summary>
        [Fact]
        public async Task PayNowAsksAboutTheDiscountFirstAndOffersTheBalanceLessTheDiscount()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();

            app.Touch("do PayNowCommand");
            app.Tap("Pay now");

            Assert.Equal("$238.80", AmountToPay(app));
        }

        /// <summary>
        /// The history web view must carry a web token issued to the logged-in customer, which
        /// EmailFor maps back through the test API's tokens, and her customer number. Of the two
        /// bills only the second shows the not-ready message. The bill button then opens a PDF-type
        /// web view on the bill's API URL.
        /// </summary>
        [Fact]
        public async Task TransactionHistoryAndBillPdfOpenWithTheirHeaders()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();

            app.Touch("do ViewTransactionHistoryButtonCommand");
            var history = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal(StringConstants.Web.BaseApiUrl + "my-account/transactions", history.UrlString);
            Assert.Equal(TestApp.Jane, app.Api.Tokens.EmailFor("Web " + history.HeadersForWebRequest["AuthToken"], "Web", TokenKind.Web));
            Assert.Equal("500001", history.HeadersForWebRequest["CustomerNo"]);
            app.Phone.Back();

            app.Shows<DashboardViewModel>();
            var bills = Card<BillBreakdownsCardViewModel>(dashboard).Items;
            Assert.True(bills[1].ShowPdfBillNotReadyMessage);
            Assert.Equal("Your bill is not ready to view yet. Please check again later.", bills[1].PdfBillNotReadyMessage);
            Assert.False(bills[0].ShowPdfBillNotReadyMessage);
            app.Touch("do ViewBillButtonCommand");
            var pdf = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal((WebViewType.PDF, StringConstants.Web.BaseApiUrl + "api/bills/5f0c2a4e-8d1b-4c7e-9a55-1a2b3c4d5e6f/pdf"), (pdf.WebViewType, pdf.UrlString));

            // What the web view downloads with those headers is the bill.
            using var client = new HttpClient();
            // The request goes straight to the test API with HeadersForPdfRequest, and
            // TryAddWithoutValidation copies each header as it is. An application/pdf reply shows
            // those headers alone are enough to fetch the file.
            var request = new HttpRequestMessage(HttpMethod.Get, pdf.UrlString);
            foreach (var header in pdf.HeadersForPdfRequest) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            var response = await client.SendAsync(request);
            Assert.Equal("application/pdf", response.Content.Headers.ContentType?.MediaType);
        }

        /// <summary>
        /// Opens the bill explainer from the dashboard, picks the first bill and checks the markers
        /// on both of its tabs. On the first tab, the marker tapped becomes SelectedMarker, and
        /// MoveToNextPageCommand moves the selection on to the next marker's description.
        /// </summary>
        [Fact]
        public async Task UnderstandingYourBillShowsTheMarkersOfEachPage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();

            app.Touch("do UnderstandingYourBillButtonCommand");
            app.Shows<UnderstandingYourBillSelectorViewModel>();
            app.Touch("do ExploreFirstBillCommand");
            var bill = app.Shows<UnderstandingYourBillViewModel>();

            var page1 = bill.FirstTabBillInspectorViewModel;
            Assert.Equal("FirstBillFirstPdf", page1.SelectedBillImage);
            Assert.Equal(4, page1.BillMarkers.Length);
            // Both sides are the same float divisions, so the marker's coordinates must match
            // exactly.
            Assert.Equal((1000f / 1240, 160f / 1754), (page1.BillMarkers[0].X, page1.BillMarkers[0].Y));
            // The markers are pins on the bill's image; the one tapped opens the pager of their descriptions on it.
            app.Touch("tap marker_small #3");
            Assert.Equal("Total due", page1.SelectedMarker.Title);
            app.Touch("do MoveToNextPageCommand");
            Assert.Equal("How to pay", page1.SelectedMarker.Title);

            app.Touch("do RegularBillTabTappedCommand");
            Assert.Equal(("FirstBillSecondPdf", "Prompt payment discount"), (bill.SecondTabBillInspectorViewModel.SelectedBillImage, bill.SecondTabBillInspectorViewModel.BillMarkers[2].Title));
        }

        /// <summary>
        /// On Bach, the summary lists one active and one used 20GB top-up in two titled sections.
        /// The active one reports a quarter of its data used (0.25), and only the used section
        /// carries the expiry footer.
        /// </summary>
        [Fact]
        public async Task WirelessBroadbandTopUpSummaryShowsActiveAndUsedTopUps()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            SwitchTo(app, dashboard, "Bach");

            app.Touch("do ViewSummaryButtonCommand");
            var summary = app.Shows<WirelessBroadbandSummaryViewModel>();

            Assert.Equal("Top-up summary", summary.Title);
            Assert.Equal(new[] { "Active top-ups", "Used top-ups" }, summary.Sections.Select(s => s.HeaderText));
            var active = Assert.IsType<WirelessBroadbandActiveTopUpItemViewModel>(Assert.Single(summary.Sections[0].Items));
            Assert.Equal(("20GB top-up", 0.25f), (active.TopUpName, active.DataUsedPercentage));
            Assert.Equal("20GB top-up", Assert.IsType<WirelessBroadbandUsedTopUpItemViewModel>(Assert.Single(summary.Sections[1].Items)).TopUpName);
            Assert.Equal("Top-ups expire at the end of your billing month.", summary.Sections[1].FooterText);
        }

        /// <summary>
        /// Each of three menu items opens its page under the base URL, and Back returns to the
        /// dashboard. My settings opens with a web token for the logged-in customer. Closing it
        /// makes the dashboard reload, so a balance edited in the store meanwhile shows as "12.00".
        /// </summary>
        [Fact]
        public async Task MenuOpensMySettingsAndTheDashboardReloadsAfterIt()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            app.Touch("tap hamburger_menu_icon");

            foreach (var (item, url) in new[] { ("Privacy policy", "privacy"), ("Terms and conditions", "terms"), ("Manage accounts", "my-account/accounts") })
            {
                app.Touch($"do Action \"{item}\"");
                Assert.Equal(StringConstants.Web.BaseApiUrl + url, app.Shows<AuthenticatedWebViewModel>().UrlString);
                app.Phone.Back();
                app.Shows<DashboardViewModel>();
            }

            app.Touch("do Action \"My settings\"");
            var settings = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal(("My settings", StringConstants.Web.BaseApiUrl + "my-account/settings"), (settings.Title, settings.UrlString));
            Assert.Equal(TestApp.Jane, app.Api.Tokens.EmailFor("Web " + settings.HeadersForWebRequest["AuthToken"], "Web", TokenKind.Web));

            // What the customer changed there shows on the dashboard when the web view closes (its toolbar's back arrow).
            Dashboard(app, 1000001)["billSummary"]["currentBalance"] = 12;
            app.Touch("do CloseSelf #2");
            app.Phone.WaitFor(() => Card<BalanceSummaryCardViewModel>(dashboard).CurrentBalance == "12.00");
        }

        [Fact]
        public async Task DueLinesAndBillsShowOnceAfterAReloadFailedOffline()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            app.Touch("tap hamburger_menu_icon", "do Action \"My settings\"");
            // The settings page must have loaded, as its line in the transcript shows, before the
            // network goes off. Closing it offline then makes a reload fail, and OK dismisses the
            // alert that follows.
            app.Phone.WaitFor(() => app.Phone.Transcript.Contains("page: " + StringConstants.Web.BaseApiUrl + "my-account/settings"));
            try
            {
                app.Touch("network off", "do CloseSelf #2");
                app.Tap("OK");
            }
            finally { app.Touch("network on"); }
            app.Touch("do NotificationsButtonPressed");
            app.Shows<CustomerMobile.Core.ViewModels.Notifications.NotificationsViewModel>();
            app.Phone.Back();
            app.Shows<DashboardViewModel>();
            // Lets the phone settle before Look, so the screen is read after the leftover reload
            // and not in the middle of it.
            app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(20));

            // The reload left over from offline runs as the bell is tapped: the cards are made again before their items.
            var shown = app.Phone.Look().Split(" | ");
            // Each due line and the bill line must appear exactly once; a second pass over the
            // items would show them twice.
            Assert.Equal((1, 1, 1), (shown.Count(t => t == "Due 20/07/2025"), shown.Count(t => t == "Due 20/06/2025"), shown.Count(t => t == "Bill issued 01/07/2025")));
        }

        [Fact]
        public async Task PastBillsChartTheBillsAgainstTheLargest()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();

            var power = dashboard.PagedViewModels.OfType<PowerPagedViewModel>().Single();
            Assert.Equal(("Power", "ICP 0000123456AB789", "12 Rata Street, Wellington"), (power.Title, power.IcpNumber, power.Address));
            // The bills are charted against the largest, $1250: 75/1250 = 0.06, 30/1250 = 0.024,
            // 150/1250 = 0.12 and 120.10/1250 = 0.09608. The first entry, shown as dashes, charts
            // 0. The 01/06 credit still charts by its size.
            Assert.Equal(new[] { "― ― 0", "$1250 01/03 1", "$75.00 01/04 0.06", "$30.00 01/05 0.024", "$150.00 01/06 0.12", "$120.10 01/07 0.09608" },
                power.PastBills.Select(b => $"{b.Amount} {b.Date} {Math.Round(b.Percentage, 5)}"));
            Assert.Equal(new[] { false, false, false, true, false, false }, power.PastBills.Select(b => b.IsCredit));
            Assert.Equal(new[] { PastBillReadType.Actual, PastBillReadType.Estimated, PastBillReadType.Actual, PastBillReadType.Actual, PastBillReadType.Estimated, PastBillReadType.Actual },
                power.PastBills.Select(b => b.ReadType));

            var gas = dashboard.PagedViewModels.OfType<ReticulatedGasPagedViewModel>().Single();
            Assert.Equal("Gas", gas.Title);
            // Gas is charted against its own largest, $80: 20/80 = 0.25, 40/80 = 0.5 and 60.20/80
            // = 0.7525.
            Assert.Equal(new[] { "$20.00 0.25", "$80.00 1", "$40.00 0.5", "$60.20 0.7525" }, gas.PastBills.Select(b => $"{b.Amount} {Math.Round(b.Percentage, 5)}"));
        }

        /// <summary>
        /// The pending customer, who has no accounts, gets a single notice page, only the
        /// bill-explainer card and no account switcher. Settings, My settings and Manage accounts
        /// are disabled. Tapping My settings and then Privacy policy opens only the privacy page:
        /// exactly one of the phone's activities holds a web view model.
        /// </summary>
        [Fact]
        public async Task PendingCustomerSeesTheNoticeAndOnlyTheMenuItemsOpenToThem()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn("pending@example.com");

            var notice = Assert.IsType<PendingCustomerPagedViewModel>(Assert.Single(dashboard.PagedViewModels));
            Assert.Equal("Welcome to Pelbedor, Pat", notice.SystemMessages.Title);
            Assert.IsType<UnderstandingYourBillCardViewModel>(Assert.Single(dashboard.RaisableScrollViewItems));
            Assert.False(dashboard.CanDisplayAccountSwitcher);

            var menu = Menu(app);
            Assert.All(new[] { "Settings", "My settings", "Manage accounts" }, title =>
                Assert.False(menu.MenuItems.OfType<Core.Models.MenuItem>().Single(i => i.Title == title).IsEnabled));
            app.Touch("tap hamburger_menu_icon", "do Action \"My settings\"", "do Action \"Privacy policy\"");
            Assert.Equal(StringConstants.Web.BaseApiUrl + "privacy", app.Shows<AuthenticatedWebViewModel>().UrlString);
            Assert.Single(app.Phone.Activities, a => TestApp.ViewModelOf(a) is AuthenticatedWebViewModel);
        }

        /// <summary>
        /// Single makes the test fail if the dashboard holds no card of that type, or more than
        /// one.
        /// </summary>
        static T Card<T>(DashboardViewModel dashboard) => dashboard.RaisableScrollViewItems.OfType<T>().Single();

        /// <summary>
        /// Gives the live JSON node in the test API's store for one of the account numbers; edits
        /// made through it show the next time the app loads that dashboard.
        /// </summary>
        static JsonNode Dashboard(TestApp app, long accountNumber) =>
            app.Api.Store.Customer(TestApp.Jane)["accounts"].AsArray().Single(a => (long)a["accountNumber"] == accountNumber)["dashboard"];

        /// <summary>
        /// Opens the switcher and picks the account by nickname. It then waits until the title
        /// shows that account and the refresh has ended, so callers see the new account's pages.
        /// </summary>
        static void SwitchTo(TestApp app, DashboardViewModel dashboard, string nickname)
        {
            app.Touch("do AccountSwitcherSelectedCommand", "do ChangeAccountCommand " + nickname);
            app.Phone.WaitFor(() => dashboard.Title == nickname && !dashboard.IsRefreshing);
        }

        /// <summary>
        /// Sections is null until the payment summary has loaded, hence the ?. in the poll. The
        /// poll's result is the single FormAmountEntryViewModel, and its EntryValue is the amount
        /// the form offers.
        /// </summary>
        static string AmountToPay(TestApp app)
        {
            var summary = app.Shows<PaymentSummaryViewModel>();
            return app.Phone.WaitFor(() => summary.Sections?.SelectMany(s => s.Items).OfType<FormAmountEntryViewModel>().SingleOrDefault())?.EntryValue;
        }

        // The user leaves the app and comes back to it: the dashboard pauses and resumes, as Android does it.
        static void ReturnToApp(TestApp app)
        {
            // Pause and resume are called on the very DashboardView instance the phone is showing,
            // so it is that activity's own resume handling that reloads.
            var dashboard = app.Phone.WaitFor(() => app.Phone.Showing as DashboardView);
            app.OnPhone(() =>
            {
                var system = new Instrumentation();
                system.CallActivityOnPause(dashboard);
                system.CallActivityOnResume(dashboard);
            });
        }

        // The side menu that the Dashboard's view holds.
        static MenuViewModel Menu(TestApp app)
        {
            var view = app.Phone.WaitFor(() => app.Phone.Showing as DashboardView);
            return (MenuViewModel)((MvxFragment)view.SupportFragmentManager.FindFragmentById(Droid.Resource.Id.navigation_menu_fragment)).ViewModel;
        }

        /// <summary>
        /// The history page is rendered by the phone's WebView. Its HTML names the customer and her
        /// number, so the headers reached the server, and the transcript records the page load. The
        /// bill button instead hands the PDF to another app through a chooser. The chooser's
        /// EXTRA_INTENT is an ACTION_VIEW intent of type application/pdf, and its content URI, read
        /// through the ContentResolver, gives the bill's text.
        /// </summary>
        [Fact]
        public async Task TransactionHistoryPageLoadsWithTheHeadersAndABillGoesToThePdfViewer()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();

            app.Touch("do ViewTransactionHistoryButtonCommand");
            var page = app.Phone.WaitFor(() => app.Phone.Showing?.FindViewById<Android.Webkit.WebView>(Droid.Resource.Id.webview));
            Assert.Contains("Signed in as Jane Doe (500001)", app.Phone.WaitFor(() => page.Html));
            Assert.Contains("page: " + StringConstants.Web.BaseApiUrl + "my-account/transactions", app.Phone.Transcript);
            app.Phone.Back();

            app.Touch("do ViewBillButtonCommand");
            var chooser = app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault());
            var viewer = (Android.Content.Intent)chooser.GetParcelableExtra(Android.Content.Intent.ExtraIntent);
            Assert.Equal((Android.Content.Intent.ActionView, "application/pdf"), (viewer.Action, viewer.Type));
            using var pdf = new StreamReader(app.Phone.Application.ContentResolver.OpenInputStream(viewer.Data));
            Assert.Contains("Bill 5f0c2a4e-8d1b-4c7e-9a55-1a2b3c4d5e6f for account 1000001", pdf.ReadToEnd());
        }
    }
}
