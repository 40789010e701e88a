// Planned maintenance and current faults, the message centre and push notifications.
// Jane has planned maintenance at her Home account and five messages (high and low priority, each with an action);
// the faults are in Wellington (power), Auckland (phone and internet), Christchurch (gas) and Raglan (LPG).
using System.Text.Json.Nodes;
using Android.App;
using CustomerMobile.Core.Models.MaintenanceAndFaults;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Models.WebResponses.NotificationToken;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Payment;
using Firebase.Messaging;
using Xunit;

namespace CustomerMobile.Tests
{
    /// <summary>
    /// Each test starts its own registered TestApp and disposes it through await using when the
    /// test ends, even when an assertion fails.
    /// </summary>
    public class MessagesTests
    {
        [Fact]
        public async Task MaintenanceAndFaultsShowPlannedWorkAndFaultsOnTheMap()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            // OpenMaintenanceAndFaults returns only once the map model exists, so both tabs can be
            // read straight away.
            var faults = OpenMaintenanceAndFaults(app);

            // Jane has maintenance planned, so the screen opens on that tab; the pending customer
            // in the next test lands on the map instead.
            Assert.Equal(MaintenanceAndFaultsTabType.PlannedMaintenance, faults.SelectedTabType);
            var items = faults.PlannedMaintenanceViewModel.Sections[0].Items;
            var address = Assert.IsType<PlannedMaintenanceItemViewModel>(items[0]);
            Assert.Equal("12 Rata Street, Wellington", address.Address);
            // Each service is rendered as its type and its IsMaintenancePlanned flag, so one
            // assertion checks both the order of the services and which of them has work planned.
            Assert.Equal(new[] { "Power True", "Internet False" }, address.Services.Select(s => $"{s.ServiceType} {s.IsMaintenancePlanned}"));
            var power = address.Services[0].ServiceItems[0];
            // Comparing tuples checks the four displayed values of the first power item at once,
            // and a failure shows all four.
            Assert.Equal(("16/07/25", "08:00 AM", "02:00 PM", "23/07/25"), (power.PlannedMaintenanceValue, power.EstimatedStartValue, power.EstimatedFinishValue, power.AlternativeDateValue));
            app.Touch("tap More info");
            // Only the start of the details text is checked, so the rest of the seeded description
            // can change without breaking the test.
            Assert.StartsWith("Lines upgrade on Rata Street", app.Shows<PlannedMaintenanceDetailViewModel>().DetailsValue);
            app.Phone.Back();

            // Shows confirms that the faults screen is on top again before the next command goes
            // to it.
            app.Shows<MaintenanceAndFaultsViewModel>();
            app.Touch("do Action \"About planned maintenance\"");
            // Only the end of the URL is checked, so the base address of the web pages is not
            // fixed by this test.
            Assert.EndsWith("faq/maintenance-and-faults", app.Shows<AuthenticatedWebViewModel>().UrlString);
            app.Phone.Back();

            app.Shows<MaintenanceAndFaultsViewModel>();
            app.Touch("do CurrentFaultsTabTappedCommand");
            // faults is the instance returned before the tab switch; its map model is read from it
            // afterwards.
            var map = faults.CurrentFaultsMapViewModel;
            // Assert.Single fails if the map shows any fault besides the one whose coordinates are
            // checked next.
            var pin = Assert.Single(map.CurrentFaultsDisplayList);
            Assert.Equal((-41.2865, 174.7762), (pin.MapDetails.Latitude, pin.MapDetails.Longitute));
            // The pin is addressed by the same coordinates the previous assertion read, so this
            // opens that fault's details.
            app.Touch("pin -41.2865,174.7762");
            var details = app.Shows<FaultDetailsListViewModel>();
            // The details arrive after the screen shows, so WaitFor polls; the ?. keeps the poll
            // from throwing while Sections is still null.
            var fault = (FaultDetailViewModel)app.Phone.WaitFor(() => details.Sections?[0].Items[0]);
            // The restore time carries a four-digit year, while the planned maintenance dates
            // above use two digits.
            Assert.Equal(("OUT-WLG-201", "Crew on site", "Thorndon", "02/07/2025 05:00 PM"), (fault.OutageIdValue, fault.StatusValue, fault.AreasValue, fault.ExpectedRestoreValue));
        }

        [Fact]
        public async Task FaultFiltersPickTheFaultsOfTheirServices()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // Passing an email logs in as that customer; the plain LogIn() used elsewhere is Jane,
            // whose store records the other tests read through TestApp.Jane.
            app.LogIn("pending@example.com");
            var faults = OpenMaintenanceAndFaults(app);

            // A pending customer has no services to maintain yet: only the faults are shown.
            Assert.False(faults.PlannedMaintenanceViewModel.HasPlannedMaintenance);
            // With no planned maintenance the screen opens on the map tab.
            Assert.Equal(MaintenanceAndFaultsTabType.CurrentFaultsMap, faults.SelectedTabType);
            var map = faults.CurrentFaultsMapViewModel;
            // Each pair is a filter command suffix and the location references the map should then
            // show, space-joined in display order; Gas takes both the Christchurch gas and the
            // Raglan LPG fault.
            foreach (var (filter, shown) in new[] { ("All", "WLG-201 AKL-202 CHC-203 RAG-204"), ("Power", "WLG-201"), ("PhoneAndInternet", "AKL-202"), ("Gas", "CHC-203 RAG-204") })
            {
                // For example, ("Power", "WLG-201") sends "do FilterPowerSelectedCommand".
                app.Touch($"do Filter{filter}SelectedCommand");
                Assert.Equal(shown, string.Join(" ", map.CurrentFaultsDisplayList.Select(f => f.LocationReference)));
            }

            // A fault cleared since the map was loaded has no details any more.
            var current = app.Api.Store.Data["faults"].AsArray();
            // Editing the store's JSON directly changes what the API returns next while the map
            // still holds the old pin.
            current.Remove(current.Single(f => (string)f["locationReference"] == "CHC-203"));
            // This taps the pin of the fault just removed from the store.
            app.Touch("pin -43.5321,172.6362");
            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            app.Tap("OK");
            // Dismissing the error leaves the faults screen too, so the dashboard is on top.
            app.Shows<DashboardViewModel>();
        }

        [Fact]
        public async Task MessageCentreListsReadsAndDeletesMessagesAndClearsTheBadge()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            // messages is a live node of the store, so later checks see the server side of reads
            // and deletes.
            var messages = app.Api.Store.Customer(TestApp.Jane)["messages"].AsArray();
            Assert.Equal("3", dashboard.UnreadMessageCount);

            var list = OpenMessages(app);
            // The expected ids fix the display order, which follows neither ascending nor
            // descending id.
            Assert.Equal(new long[] { 103, 102, 104, 101, 105 }, list.NotificationModels.Select(m => m.Id));
            Assert.Equal(new[] { false, true, false, true, false }, list.NotificationModels.Select(m => m.IsImportant));
            Assert.Equal(new[] { true, true, false, true, true }, list.NotificationModels.Select(m => m.IsUnread));
            // Opening the list marks every message received on the server; the badge then shows an
            // empty string rather than "0".
            app.Phone.WaitFor(() => messages.All(m => (bool)m["received"]));
            Assert.Equal("", dashboard.UnreadMessageCount);

            // The message is picked by its subject.
            app.Touch("do NotificationSelectedCommand \"Your Bach bill is ready\"");
            var detail = app.Shows<NotificationDetailViewModel>();
            Assert.Equal(("Your Bach bill is ready", "Pay now", "05 July 2025"), (detail.HeadingText, detail.LinkText, detail.DateText));
            // The read flag is set on the server after the detail screen shows, so the test polls
            // for it.
            app.Phone.WaitFor(() => (bool)messages.Single(m => (long)m["id"] == 102)["read"]);
            app.Phone.Back();

            app.Shows<NotificationsViewModel>();
            // Swiped left, a message shows its delete button.
            app.Touch("swipe left \"New ways to save\"", "do DeleteCommand");
            // The list goes from five to four once the delete completes, and the next line checks
            // the store lost it too.
            app.Phone.WaitFor(() => list.NotificationModels.Length == 4);
            Assert.DoesNotContain(messages, m => (long)m["id"] == 105);

            // A message that has gone meanwhile cannot be deleted.
            messages.Remove(messages.Single(m => (long)m["id"] == 101));
            app.Touch("swipe left \"Your bill is overdue\"", "do DeleteCommand");
            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            // After the failed delete the list still holds four messages.
            Assert.Equal(4, list.NotificationModels.Length);
        }

        [Fact]
        public async Task MessageActionsDoWhatTheDashboardDoesSwitchingAccountFirst()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            OpenMessages(app);

            // LinkTapped with the link text runs that message's action.
            app.Touch("do LinkTapped \"Maintenance and faults\"");
            app.Shows<MaintenanceAndFaultsViewModel>();
            app.Phone.Back();

            app.Shows<NotificationsViewModel>();
            app.Touch("do LinkTapped \"Read more\"");
            // A web link opens in another app, read here as the data of the last intent sent;
            // WaitFor polls until one exists and ?. keeps a null from throwing.
            Assert.Equal("https://www.pelbedor.example/news", app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault())?.Data?.ToString());

            app.Touch("do LinkTapped \"Pay now and save\"");
            var summary = app.Shows<PaymentSummaryViewModel>();
            // WaitFor polls until the payment form's sections hold a single amount entry, which
            // the action fills with $58.50.
            Assert.Equal("$58.50", app.Phone.WaitFor(() => summary.Sections?.SelectMany(s => s.Items).OfType<FormAmountEntryViewModel>().SingleOrDefault()).EntryValue);
            app.Phone.Back();

            app.Shows<NotificationsViewModel>();
            app.Touch("do LinkTapped \"Pay now\"");
            app.Shows<PaymentSummaryViewModel>();
            // The "Pay now" message belongs to the Bach account, so the dashboard title shows that
            // the account was switched before the payment screen opened.
            Assert.Equal("Bach", dashboard.Title);
            app.Phone.Back();

            app.Shows<NotificationsViewModel>();
            app.Touch("do LinkTapped \"Track your order\"");
            var track = app.Shows<TrackAddressServicesViewModel>();
            Assert.Equal("ORD-7001", app.Phone.WaitFor(() => track.OrderViewModels.SingleOrDefault()).OrderId);
        }

        [Fact]
        public async Task PushTokenIsPostedAtLoginAndDeletedAtLogOutAndANotificationOpensItsScreen()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var dashboard = app.LogIn();
            var tokens = app.Api.Store.Customer(TestApp.Jane)["notificationTokens"].AsArray();
            // The token is posted after login, so the test polls for it.
            var token = app.Phone.WaitFor(() => tokens.SingleOrDefault());
            // The stored token must be the Firebase default token, with the platform stored as the
            // Android enum value.
            Assert.Equal((FirebaseMessaging.DefaultToken, (int)NotificationTokenPlatfrom.Android), ((string)token["token"], (int)token["platform"]));

            // A message comes, and Firebase brings its notification: the badge counts it.
            app.Api.Store.Customer(TestApp.Jane)["messages"].AsArray().Add(new JsonObject { ["id"] = 106, ["subject"] = "Bill ready", ["priority"] = "High", ["read"] = false, ["actions"] = new JsonArray() });
            // The notification carries account number 5000101, which the end of this test shows is
            // the Bach account.
            Push(app, "PushNotificationNavigationMessageCentre", "5000101");
            app.Phone.WaitFor(() => dashboard.UnreadMessageCount == "4");

            app.Touch("tap hamburger_menu_icon", "do LogOut");
            // Confirms the logout question.
            app.Tap("Log out");
            app.Shows<LoginViewModel>();
            // Logging out deletes the token on the server.
            app.Phone.WaitFor(() => tokens.Count == 0);

            // Tapped later, the notification asks for the login, then opens the message centre on the account it is about.
            app.Touch("notification");
            LogInAgain(app);
            app.Shows<NotificationsViewModel>();
            app.Phone.Back();
            // Back from the message centre lands on the dashboard, now switched to Bach.
            Assert.Equal("Bach", app.Shows<DashboardViewModel>().Title);
            // Logging in again posts the token again.
            app.Phone.WaitFor(() => tokens.SingleOrDefault());
        }

        [Fact]
        public async Task EachNotificationTappedWhileLoggedInOpensItsScreenOnce()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            // Two rounds check that the second notification opens the message centre as well.
            for (var i = 0; i < 2; i++)
            {
                Push(app, "PushNotificationNavigationMessageCentre", "5000101");
                app.Touch("notification");
                LogInAgain(app);
                app.Shows<NotificationsViewModel>();
                app.Touch("back");
                app.Shows<DashboardViewModel>();
            }
            // The transcript logs every screen shown; exactly two NotificationsView lines mean
            // each tap opened the message centre once and returning to the dashboard did not open
            // it again.
            Assert.Equal(2, app.Phone.Transcript.Split('\n').Count(l => l.Trim() == "screen: NotificationsView (NotificationsViewModel)"));
        }

        [Fact]
        public async Task TheTokenIsPostedAgainOnlyWhenFirebaseChangedIt()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            var tokens = app.Api.Store.Customer(TestApp.Jane)["notificationTokens"].AsArray();
            // posted holds the node stored for the first post, for identity checks below.
            var posted = app.Phone.WaitFor(() => tokens.SingleOrDefault());
            try
            {
                // With a null account number Push leaves accountNo out of the command.
                Push(app, "PushNotificationNavigationDashboard", null);
                app.Touch("notification");
                LogInAgain(app);
                app.Shows<DashboardViewModel>();
                // The very same node still being the only one means logging in again with an
                // unchanged token posted nothing.
                Assert.Same(posted, tokens.Single());

                // Makes Firebase hand the app a new token.
                app.Touch("token renewed-firebase-token");
                Push(app, "PushNotificationNavigationDashboard", null);
                app.Touch("notification");
                LogInAgain(app);
                // A node other than posted must appear, carrying the renewed token.
                Assert.Equal("renewed-firebase-token", (string)app.Phone.WaitFor(() => tokens.SingleOrDefault(t => t != posted))["token"]);
            }
            finally { FirebaseMessaging.IssueNewToken(FirebaseMessaging.DefaultToken); }
        }

        static MaintenanceAndFaultsViewModel OpenMaintenanceAndFaults(TestApp app)
        {
            app.Touch("tap hamburger_menu_icon", "do Action \"Maintenance and faults\"");
            var faults = app.Shows<MaintenanceAndFaultsViewModel>();
            // WaitFor returns once the lambda yields non-null; the map model it returns is not
            // needed here.
            app.Phone.WaitFor(() => faults.CurrentFaultsMapViewModel);
            return faults;
        }

        static NotificationsViewModel OpenMessages(TestApp app)
        {
            app.Touch("do NotificationsButtonPressed");
            var list = app.Shows<NotificationsViewModel>();
            // Waits until the messages have loaded into NotificationModels.
            app.Phone.WaitFor(() => list.NotificationModels);
            return list;
        }

        // Firebase hands the app a message, as its server would; the app shows a notification for it.
        static void Push(TestApp app, string screenName, string accountNumber)
        {
            // For example, account 5000101 gives "...
            // screenName=PushNotificationNavigationMessageCentre accountNo=5000101".
            app.Touch($"push title=Pelbedor message=\"You have a new message\" screenName={screenName}" + (accountNumber == null ? "" : " accountNo=" + accountNumber));
            // The notification must have been shown with the app's title and the message text.
            Assert.Contains("notification: \"Pelbedor\" \"You have a new message\"", app.Phone.Transcript);
        }

        static void LogInAgain(TestApp app)
        {
            app.Shows<LoginViewModel>();
            // Only the password field is set before LogIn is run.
            app.Touch("set PasswordTextField.Text " + TestApp.JanePassword, "do LogIn");
        }
    }
}
