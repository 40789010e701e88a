// The mobile plan: usage on the dashboard and in Manage plan, the nickname, add-ons, auto allowances, the
// recurring hotspot and changing plan, as Mo Mobile (customer 520001, account 1200001), whose mobile service is seeded in
// data.json ("mobileServices" on the account: the plan, the add-ons on offer and the plans to change to).
using System.Text.Json.Nodes;
using CustomerApi;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using Xunit;

namespace CustomerMobile.Tests
{
    /// <summary>
    /// Seed lambdas passed to StartAsync edit Mo's store records before the app starts; the helpers
    /// at the end find those records and walk the forms.
    /// </summary>
    public class MobileTests
    {
        /// <summary>
        /// Mo's login email; the helpers use it both to log in and to find his records in the
        /// store.
        /// </summary>
        const string Mo = "mo.mobile@example.com";

        [Fact]
        public async Task UsageShowsOnDashboardAndInManagePlan()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var page = MobilePage(app.LogIn(Mo, "Password1"));

            // 3.50 used of 10GB gives a UsedPercentage of 0.35; the dashboard shows the value with
            // two decimals.
            Assert.Equal(("Data used", "3.50", "used of 10GB", 0.35f), (page.UsedTitleText, page.UsedValueText, page.UsedFromText, page.UsedPercentage));
            app.Touch("do MinutesButtonCommand");
            // Unlimited minutes set IsUnlimited and the text "used of unlimited".
            Assert.Equal(("Minutes used", "120", "used of unlimited", true), (page.UsedTitleText, page.UsedValueText, page.UsedFromText, page.IsUnlimited));
            app.Touch("do TextButtonCommand");
            // The texts usage fills the bar, at 1f.
            Assert.Equal(("Texts used", "42", 1f), (page.UsedTitleText, page.UsedValueText, page.UsedPercentage));

            app.Touch("do ManagePlanButtonCommand");
            // Loaded waits until the form's sections exist.
            var plan = Loaded(app, app.Shows<MobileManagePlanViewModel>());
            Assert.Equal("My mobile", Item<ManagePlanHeaderViewModel>(plan).Nickname); // the nickname is the number: none set
            Assert.Equal("Everyday 10GB", Item<ManagePlanSummaryViewModel>(plan).PlanName);
            // Manage plan writes the same usage with one decimal, 3.5GB, where the dashboard
            // showed 3.50.
            Assert.Equal("3.5GB used of 10GB", Item<ManagePlanMobileDataViewModel>(plan).UsedTitle);
            // Minutes and texts both appear as unlimited rows, in that order.
            Assert.Equal(new[] { ("Minutes", "120 minutes used"), ("Texts", "42 texts used") },
                Items<ManagePlanUnlimitedViewModel>(plan).Select(u => (u.Title, u.SubTitle)));
        }

        [Fact]
        public async Task WhileRoamingUsageIsFullAndManagePlanOpensOnTheRoamingPack()
        {
            // Roaming is set separately on the dashboard product and on the manage plan record, as
            // each screen reads its own.
            await using var app = await TestApp.StartAsync(registered: true, seed: store =>
            {
                Dashboard(store)["isCurrentlyRoaming"] = true;
                Service(store)["managePlan"]["isCurrentlyRoaming"] = true;
            });
            var page = MobilePage(app.LogIn(Mo, "Password1"));
            Assert.True(page.IsRoaming);
            // While roaming the usage bar is full, at 1f.
            Assert.Equal(1f, page.UsedPercentage);

            app.Touch("do ManagePlanButtonCommand View usage");
            var plan = Loaded(app, app.Shows<MobileManagePlanViewModel>());
            var header = Item<ManagePlanHeaderViewModel>(plan);
            // Manage plan opens with roaming selected, showing the roaming pack items and no plan
            // summary.
            Assert.True(header.IsRoamingSelected);
            Assert.Equal("Roaming 7 day pack", Item<RoamingSummaryViewModel>(plan).RoamingPackTitle);
            Assert.Equal("200MB used of 1GB", Item<MobileRoamingPackDataViewModel>(plan).SubTitle);
            Assert.Equal("5 of 60 minutes received", Item<MobileRoamingPackMinutesViewModel>(plan).InboundUsedTitle);
            Assert.Empty(Items<ManagePlanSummaryViewModel>(plan));

            // Switching to national swaps the roaming items for the plan summary.
            app.Touch("do NationalSwitcherCommand");
            Assert.Equal("Everyday 10GB", Item<ManagePlanSummaryViewModel>(plan).PlanName);
            Assert.Empty(Items<RoamingSummaryViewModel>(plan));
        }

        [Fact]
        public async Task EndlessAndUnlimitedDataShowTotalUsage()
        {
            await using var app = await TestApp.StartAsync(registered: true, seed: store =>
            {
                // Endless data is set on the dashboard product and unlimited data on the manage
                // plan record, since each screen reads its own.
                var data = Dashboard(store)["data"];
                data["plan"] = "Endless";
                data["totalUsed"] = 45.2;
                data["totalUsedText"] = "Full speed until 40GB";
                Service(store)["managePlan"]["data"]["isUnlimited"] = true;
            });
            var page = MobilePage(app.LogIn(Mo, "Password1"));
            // 45.2 is shown with two decimals as "45.20", and "Total usage" takes the place of
            // "used of".
            Assert.Equal(("45.20", "Total usage", "Plan: Endless", "Full speed until 40GB", true),
                (page.UsedValueText, page.UsedFromText, page.PlanTypeText, page.UsageStatusText, page.IsEndlessData));

            app.Touch("do ManagePlanButtonCommand");
            var plan = Loaded(app, app.Shows<MobileManagePlanViewModel>());
            // Unlimited data has no usage bar item; data instead shows as the first unlimited row.
            Assert.Empty(Items<ManagePlanMobileDataViewModel>(plan));
            Assert.Equal(("Data", "3.5GB used of 10GB"), Items<ManagePlanUnlimitedViewModel>(plan).Select(u => (u.Title, u.SubTitle)).First());
        }

        [Fact]
        public async Task AServiceThatCannotBeLoadedShowsTheErrorAndGoesBack()
        {
            // With sortOrder seeded to 9 the manage plan request fails, which is the case this
            // test covers.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => Service(store)["sortOrder"] = 9);
            var dashboard = app.LogIn(Mo, "Password1");

            app.Touch("do ManagePlanButtonCommand");
            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            app.Tap("OK");
            // Assert.Same shows that the error leads back to the existing dashboard instance
            // rather than a new one.
            Assert.Same(dashboard, app.Shows<DashboardViewModel>());
        }

        [Fact]
        public async Task NicknameIsSavedAndShownOnTheDashboard()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // OpenManagePlan logs in as Mo unless told not to.
            var header = Item<ManagePlanHeaderViewModel>(OpenManagePlan(app));

            // The ampersand, hash and slash check that the nickname reaches the store unchanged.
            EditNickname(app, "Mum & Dad #1/2");
            app.Phone.WaitFor(() => header.Nickname == "Mum & Dad #1/2");
            Assert.Equal("Mum & Dad #1/2", (string)Service(app.Api.Store)["managePlan"]["nickName"]);

            app.Touch("tap toolbar_back_button");
            // The dashboard's mobile page takes the new nickname after going back, so the test
            // polls for it.
            app.Phone.WaitFor(() => MobilePage(app.Shows<DashboardViewModel>()).MobileNickName == "Mum & Dad #1/2");
        }

        [Fact]
        public async Task AnEmptyNicknameIsIgnored()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var header = Item<ManagePlanHeaderViewModel>(OpenManagePlan(app));

            EditNickname(app, "");
            // An ignored nickname changes nothing to poll for, so the test waits for the phone to
            // settle, within the two spans given, before checking nothing changed.
            app.Phone.WaitUntilQuiet(TimeSpan.FromMilliseconds(300), TimeSpan.FromSeconds(5));

            Assert.Equal("My mobile", header.Nickname);
            // isNickNameSet stays false in the store.
            Assert.False(Service(app.Api.Store)["managePlan"]["isNickNameSet"].GetValue<bool>());
        }

        [Fact]
        public async Task ABoughtAddonShowsInThePlan()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var plan = OpenManagePlan(app);
            app.Touch("do BuyAddOnsCommand");
            // The offered add-on cards, in display order.
            Assert.Equal(new[] { "Data packs", "Minutes packs", "Roaming packs", "Hotspot", "Speed boost" },
                Items<MobilePlanAddonsItemViewModel>(Loaded(app, app.Shows<ManagePlanBuyAddonViewModel>())).Select(a => a.AddonTitle));

            app.Touch("do AddOnCardClickedCommand Data packs");
            app.Shows<ManagePlanBuyAddonDataSummaryViewModel>();
            // TouchOnce returns a message instead of failing: Submit stays disabled until a pack
            // is chosen.
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            app.Touch("do ItemSelectedCommand 3GB data pack", "do Submit");
            // The confirmation names the chosen pack and its price.
            Assert.Equal("Buy the 3GB data pack for $20?", app.Alert().Message);
            app.Tap("Confirm");

            Assert.Equal("Your add-on has been added to your plan.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            app.Touch("tap toolbar_back_button");
            // Back from the success screen returns to the same manage plan instance.
            Assert.Same(plan, app.Shows<MobileManagePlanViewModel>());
            app.Touch("tap toolbar_back_button");
            // The plan is reopened from the dashboard, without a new login, to see the bought
            // pack.
            Assert.Contains("3GB data pack", Items<ManagePlanAddonDataPackViewModel>(OpenManagePlan(app, logIn: false)).Select(p => p.PackTitle));
        }

        [Fact]
        public async Task AnAddonWithOnePackNeedsNoChoiceAndAsksTheGeneralQuestion()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // OpenAddon logs in, opens manage plan, then the add-ons and the card with this title.
            OpenAddon<ManagePlanBuyAddonHotspotSummaryViewModel>(app, "Hotspot");

            // Submit works without a choice, as the hotspot has one pack.
            app.Touch("do Submit");
            Assert.Equal("Are you sure you want to buy this add-on? The cost will be added to your next bill.", app.Alert().Message);
            app.Tap("Confirm");

            app.Shows<SuccessMessageViewModel>();
            // The bought pack is stored under the hotspot add-on.
            Assert.Equal("HOTSPOT-10GB", (string)Service(app.Api.Store)["managePlan"]["addOn"]["hotspot"]["packCode"]);
        }

        [Fact]
        public async Task AnAddonNoLongerOfferedShowsTheServersMessage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var packs = OpenAddon<ManagePlanBuyAddonDataSummaryViewModel>(app, "Data packs");
            app.Touch("do ItemSelectedCommand 1GB data pack");
            // Index 0 is the 1GB pack just selected.
            Service(app.Api.Store)["addons"]["data"]["availablePacks"].AsArray().RemoveAt(0); // the offer ends meanwhile

            app.Touch("do Submit");
            app.Tap("Confirm");

            app.Phone.WaitFor(() => app.Alert().Message == "This add-on is no longer available for your plan.");
            // The same pack screen stays open, and the next line shows nothing was added.
            Assert.Same(packs, app.Shows<ManagePlanBuyAddonDataSummaryViewModel>());
            Assert.Empty(Service(app.Api.Store)["managePlan"]["addOn"]["data"].AsArray());
        }

        [Fact]
        public async Task WithNoAddonOptionsTheServersMessageShowsAndTheScreenCloses()
        {
            // With hasAddonOptions false the server answers the add-ons request with its message.
            await using var app = await TestApp.StartAsync(registered: true, seed: store => Service(store)["addons"]["hasAddonOptions"] = false);
            var plan = OpenManagePlan(app);

            app.Touch("do BuyAddOnsCommand");
            Assert.Equal("There are no add-ons for your plan right now.", app.Alert().Message);
            app.Tap("OK");
            // Closing the message returns to the same manage plan instance.
            Assert.Same(plan, app.Shows<MobileManagePlanViewModel>());
        }

        [Fact]
        public async Task RoamingAutoAllowanceTurnsOnAndOff()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var roaming = Item<ManagePlanAutoAllowanceRoamingViewModel>(OpenManagePlan(app));
            // stored is a live node, so the polls below see the server's change.
            var stored = Service(app.Api.Store)["managePlan"]["autoAllowance"]["roaming"];

            app.Touch("tap roaming_toggle");
            // Turning on names the daily price; turning off, below, asks without one.
            Assert.Equal("Turn on roaming auto allowance? You pay $15 for each day you roam.", app.Alert().Message);
            app.Tap("Confirm");
            app.Phone.WaitFor(() => stored["isActive"].GetValue<bool>());
            Assert.Equal("On", roaming.IsActiveLabel);

            app.Touch("tap roaming_toggle");
            Assert.Equal("Turn off roaming auto allowance?", app.Alert().Message);
            app.Tap("Confirm");
            app.Phone.WaitFor(() => !stored["isActive"].GetValue<bool>());
            Assert.Equal("Off", roaming.IsActiveLabel);
        }

        [Fact]
        public async Task AnAutoAllowanceSwitchFlipsBackWhenCancelledOrRefused()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var data = Item<ManagePlanAutoAllowanceDataViewModel>(OpenManagePlan(app));

            // Cancelling the question leaves the switch on.
            app.Touch("tap dataToggleButton");
            app.Tap("Cancel");
            Assert.True(data.IsActive);

            app.Touch("tap dataToggleButton"); // the seeded allowance is in use this month: the server refuses
            app.Tap("Confirm");
            app.Phone.WaitFor(() => app.Alert().Message == "Your auto allowance is in use this month, so it can only be turned off after your plan renews.");
            // After the refusal the switch returns to on, and the store keeps it active.
            app.Phone.WaitFor(() => data.IsActive);
            Assert.True(Service(app.Api.Store)["managePlan"]["autoAllowance"]["data"]["isActive"].GetValue<bool>());
        }

        [Fact]
        public async Task RecurringHotspotIsCancelled()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var plan = OpenManagePlan(app);
            // hotspot is the item as loaded before the cancellation.
            var hotspot = Item<ManagePlanAddonHotspotPackViewModel>(plan);

            // The hotspot cell is expanded first, then cancelled.
            app.Touch("do ExpandViewCommand Recurring hotspot", "do CancelRecurringHotspotCommand");
            Assert.Equal("Cancel your recurring hotspot? It stays until your plan renews.", app.Alert().Message);
            app.Tap("Confirm");

            // After the cancellation the plan is rebuilt, so the test waits for a hotspot item
            // that is not the old instance.
            var refreshed = app.Phone.WaitFor(() => Items<ManagePlanAddonHotspotPackViewModel>(plan).FirstOrDefault(h => h != hotspot));
            Assert.Equal(("Ends when your plan renews", false), (refreshed.AutoRenewText, refreshed.IsAutoRenewOn));
        }

        [Fact]
        public async Task ARefusedHotspotCancellationShowsTheMessageAndKeepsItRecurring()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var hotspot = Item<ManagePlanAddonHotspotPackViewModel>(OpenManagePlan(app));
            Service(app.Api.Store)["managePlan"]["addOn"]["hotspot"]["packCode"] = "HOTSPOT-OTHER"; // changed meanwhile

            app.Touch("do ExpandViewCommand Recurring hotspot", "do CancelRecurringHotspotCommand");
            // The switch already reads off while the question is open, before Confirm.
            Assert.False(hotspot.IsAutoRenewOn);
            app.Tap("Confirm");

            app.Phone.WaitFor(() => app.Alert().Message == "Your hotspot is not set to renew.");
            // After the refusal it flips back on.
            app.Phone.WaitFor(() => hotspot.IsAutoRenewOn);
        }

        [Fact]
        public async Task PlanIsChanged()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var plan = OpenManagePlan(app);

            // The plan details cell is expanded first, then the change is asked for.
            app.Touch("do ExpandCellButtonCommand Plan details", "do ChangePlanButtonCommand");
            var change = Loaded(app, app.Shows<ChangePlanViewModel>());
            // The screen text begins with the current plan's name and price.
            Assert.StartsWith("Current plan | Everyday 10GB | $39 per month | ", app.Phone.Look());
            var options = Items<ChangePlanViewOptionViewModel>(change).ToList();
            // The current plan is not among the options.
            Assert.Equal(new[] { "Endless", "Starter 2GB" }, options.Select(o => o.PlanName));
            // No Purchase button shows until an option is expanded.
            Assert.DoesNotContain("Purchase", app.Phone.Look());
            app.Touch("do ExpandCellButtonCommand Endless");
            // options[0] is Endless, expanded by the previous command.
            Assert.False(options[0].IsCellClosed);

            app.Touch("do PurchaseButtonCommand Endless");
            Assert.Equal("Change to this plan? It starts today.", app.Alert().Message);
            app.Tap("Confirm");

            Assert.Equal("Your mobile plan has been changed.", app.Shows<SuccessMessageViewModel>().SuccessMessage.Message);
            // The store now holds the new plan name.
            Assert.Equal("Endless", (string)Service(app.Api.Store)["managePlan"]["planDetail"]["planName"]);
            app.Touch("tap toolbar_back_button");
            Assert.Same(plan, app.Shows<MobileManagePlanViewModel>());
            app.Touch("tap toolbar_back_button");
            // The plan is reopened from the dashboard to see the new plan.
            Assert.Equal("Endless", Item<ManagePlanSummaryViewModel>(OpenManagePlan(app, logIn: false)).PlanName);
        }

        /// <summary>
        /// Mo's first account's first mobile service, used both to seed and to check the store.
        /// </summary>
        static JsonNode Service(Store store) => store.Customer(Mo)["accounts"][0]["mobileServices"][0];

        /// <summary>
        /// The mobile product on Mo's first account's dashboard, which the dashboard's mobile page
        /// reads.
        /// </summary>
        static JsonNode Dashboard(Store store) => store.Customer(Mo)["accounts"][0]["dashboard"]["products"]["mobile"][0];

        /// <summary>
        /// Single fails unless the dashboard has exactly one mobile page.
        /// </summary>
        static MobilePagedViewModel MobilePage(DashboardViewModel dashboard) => dashboard.PagedViewModels.OfType<MobilePagedViewModel>().Single();

        static MobileManagePlanViewModel OpenManagePlan(TestApp app, bool logIn = true)
        {
            if (logIn) app.LogIn(Mo, "Password1");
            app.Touch("do ManagePlanButtonCommand");
            return Loaded(app, app.Shows<MobileManagePlanViewModel>());
        }

        /// <summary>
        /// WaitFor polls until Sections is non-null, then returns the form itself.
        /// </summary>
        static T Loaded<T>(TestApp app, T form) where T : BaseModalFormViewModel => app.Phone.WaitFor(() => form.Sections != null ? form : null);

        static T OpenAddon<T>(TestApp app, string title) where T : class
        {
            OpenManagePlan(app);
            app.Touch("do BuyAddOnsCommand", "do AddOnCardClickedCommand " + title);
            return app.Shows<T>();
        }

        static void EditNickname(TestApp app, string nickname)
        {
            app.Touch("do EditNickNameButtonCommand");
            // The nickname is asked for in an alert.
            Assert.Equal("Give this mobile a nickname", app.Alert().Message);
            // Types the text, then taps Save.
            app.Touch("type " + nickname, "tap Save");
        }

        /// <summary>
        /// First throws if no item of that type exists; Items is used where absence is checked.
        /// </summary>
        static T Item<T>(BaseModalFormViewModel form) => Items<T>(form).First();

        /// <summary>
        /// Flattens the items of all sections, in order, keeping those of type T.
        /// </summary>
        static IEnumerable<T> Items<T>(BaseModalFormViewModel form) => form.Sections.SelectMany(s => s.Items).OfType<T>();
    }
}
