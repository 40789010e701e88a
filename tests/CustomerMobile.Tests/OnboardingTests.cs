// Track your order, change installation date, confirm order details and meter reads with photos,
// as Olive (530001), an onboarding customer with no account yet and two orders in progress at one address.
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using Android.Provider;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using Xunit;

namespace CustomerMobile.Tests
{
    public class OnboardingTests
    {
        /// <summary>
        /// The login every helper signs in with, and the key under which Order finds the customer
        /// in the fake API store, so both sides always refer to the same customer.
        /// </summary>
        const string Olive = "olive.onboard@example.com";

        [Fact]
        public async Task TrackYourOrderShowsEveryOrderAtTheAddressWithItsSteps()
        {
            // Each test starts its own app, so store changes made by one test (confirmed flags,
            // bookings, uploads) never reach another; await using disposes the app when the test
            // ends.
            await using var app = await TestApp.StartAsync(registered: true);
            // PowerCard logs in itself, so no LogIn call is needed here; the single card it
            // returns is the power order, the one that has an action waiting.
            var card = PowerCard(app);

            Assert.Equal("Power", card.CardTitle);
            Assert.Equal("Action required", card.ActionRequiredText);
            Assert.Equal(new[] { "Confirm details", "More info" }, card.Actions.Select(a => a.Title));

            // OpenTracking taps the card header and waits until at least one order tab has loaded,
            // so the tab assertions below don't run before the orders arrive.
            var tracking = OpenTracking(app);

            Assert.True(tracking.TabBarVisible);
            Assert.Equal(new[] { "Broadband", "Power" }, tracking.OrderViewModels.Select(o => o.TabTitle));
            // The tab selected at first is index 1, the power order that waits on the customer,
            // even though broadband comes first in the tab bar.
            Assert.Equal(1, tracking.DefaultSelectedTab);
            // Steps reads only the first section of the order's tab and keeps only
            // TrackYourOrderItemViewModel entries, so other item types in that section are left
            // out.
            var power = Steps(tracking, "ORD530001");
            Assert.Equal(new[] { "Order received", "Confirm your details", "Send your meter reads", "Power switched on" }, power.Select(s => s.Title));
            // Only the confirm step is current, so it is the one flagged as action required; the
            // meter step already lists its action while it is still upcoming.
            Assert.Equal(new[] { "Complete", "Current", "Upcoming", "Upcoming" }, power.Select(s => s.State));
            Assert.True(power[1].IsActionRequired);
            Assert.Equal("Send meter photos", power[2].ActionItems.Single().Title);
        }

        [Fact]
        public async Task ChangeDateBooksTheChosenDayAndSlotForTheInstallation()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // OpenChangeDate goes in through the broadband accordion, because the installation
            // being rebooked belongs to order ORD530002.
            var changeDate = OpenChangeDate(app);

            Assert.Equal("Change installation date", changeDate.Title);
            // February is the first month on offer, so the calendar opens on the month of the
            // current booking.
            Assert.Equal("Tuesday 9 February 2027, morning", changeDate.ScheduledDateValue);
            Assert.Equal("February 2027", changeDate.CurrentMonthTitle);
            app.Touch("do NextMonthChevronTappedCommand");
            Assert.Equal("March 2027", changeDate.CurrentMonthTitle);
            // Day 3 is tapped after the move to March, so it means 3 March; the order matters: day
            // first, then the afternoon slot, then the tick, then submit.
            app.Touch("tap 3", "do PmOptionSelected", "flip IsConfirmationTicked", "do SubmitCommand");

            var done = app.Shows<OnboardingConfirmationViewModel>();
            Assert.Equal("Date changed", done.Title);
            Assert.Equal("<p>Your installation is now booked for Wednesday 3 March 2027, afternoon.</p>", done.HtmlDescription);
            // The items load after the screen appears, hence the WaitFor; the slot is given here
            // as hours rather than as "afternoon".
            Assert.Equal(new[] { "Wednesday 3 March 2027", "12pm - 5pm" }, app.Phone.WaitFor(() => done.Items).Select(i => i.Value));
            // Look returns the screen as text, where "[off]" would stand for an unticked box.
            var confirmation = app.Phone.Look(); // nothing left to confirm: no tick box, no Submit
            Assert.DoesNotContain("[off]", confirmation);
            Assert.DoesNotContain("Submit", confirmation);
            var order = Order(app, "ORD530002");
            // The booking is checked in the server store, not just on screen: the date in ISO form
            // and the slot as "PM".
            Assert.Equal("2027-03-03", (string)order["installation"]["date"]);
            Assert.Equal("PM", (string)order["installation"]["slot"]);
            // Booking the slot also marks that day's afternoon as taken in the availability list,
            // so no one else can book it.
            Assert.False((bool)order["availability"].AsArray().Single(d => (string)d["date"] == "2027-03-03")["pm"]);
            // Steps(app, ...) finds the tracking screen still on the activity stack under the
            // confirmation, and waits until it refreshes the installation step's subtitle.
            app.Phone.WaitFor(() => Steps(app, "ORD530002")[1].SubTitle == "Wednesday 3 March 2027, afternoon");

            // Back on the tracking screen: its two tabs, broadband still on display; each tab shows its own order alone.
            app.Touch("back");
            app.Shows<TrackAddressServicesViewModel>();
            // Look joins the fields shown with " | "; the first tab, broadband, is still the one
            // on display.
            Assert.StartsWith("BROADBAND | Fibre broadband", app.Phone.Look()); // the other tab shows its icon alone
            // Each tuple holds the tab to tap, the text the screen must start with, and the other
            // order's id, which must then appear nowhere on the screen.
            foreach (var (tab, shown, other) in new[] { ("#2", "POWER | Power | Order ORD530001", "ORD530002"), ("#1", "BROADBAND | Fibre broadband | Order ORD530002", "ORD530001") })
            {
                app.Touch("tap tabIcon " + tab);
                var look = app.Phone.Look();
                Assert.StartsWith(shown, look);
                Assert.DoesNotContain(other, look);
            }
        }

        [Fact]
        public async Task ConfirmingTheDetailsConfirmsTheOrderAndTheTrackingMovesOn()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // The dashboard is kept so that the card at the end is read from this same dashboard
            // instead of logging in again.
            var dashboard = app.LogIn(Olive, "Password1");
            var tracking = OpenTracking(app);
            // Confirm details is tapped on the tracking screen, not on the dashboard card.
            app.Touch("tap Confirm details");
            var confirmation = app.Shows<OnboardingConfirmationViewModel>();
            // Waits for the items so that the title, the tick requirement and the address are read
            // only after the details have loaded.
            app.Phone.WaitFor(() => confirmation.Items);

            Assert.Equal("Confirm your details", confirmation.Title);
            Assert.True(confirmation.IsConfirmationRequired);
            Assert.Equal("12 Kowhai Street, Hamilton 3200", confirmation.Items.Single(i => i.Title == "Address").Value);
            // The box must be ticked before submitting; the test with an order confirmed meanwhile
            // shows that an unticked submit brings up nothing.
            app.Touch("flip IsConfirmationBoxTicked", "do SubmitButtonTappedCommand");

            Assert.Equal("Thanks! Your order details are confirmed.", app.Shows<CustomerMobile.Core.ViewModels.General.SuccessMessageViewModel>().SuccessMessage.Message);
            // The flag is read from the store; the tracking screen and the dashboard card update
            // on their own afterwards, hence the WaitFor calls below.
            Assert.True((bool)Order(app, "ORD530001")["confirmed"]);
            // Once the order is confirmed, the first two steps are complete and the meter step
            // becomes the current one, carrying the action required.
            app.Phone.WaitFor(() => Steps(tracking, "ORD530001").Select(s => s.State).SequenceEqual(new[] { "Complete", "Complete", "Current", "Upcoming" }));
            Assert.True(Steps(tracking, "ORD530001")[2].IsActionRequired);
            // The card's two actions collapse into one, the meter photos.
            app.Phone.WaitFor(() => PowerCard(app, dashboard).Actions.Single().Title == "Send meter photos");
        }

        [Fact]
        public async Task MeterPhotosAreUploadedAndSubmittedAsTheReads()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // OpenMeterReads waits until the meter list has items, so meters is filled when it is
            // read.
            var meterReads = OpenMeterReads(app);
            var meters = meterReads.MeterReadItems;

            Assert.Equal(new[] { "Power meter", "Hot water meter" }, meters.Select(m => m.Title));
            // The thank-you text only appears after the photos are submitted.
            Assert.DoesNotContain("We'll read your meters", app.Phone.Look());
            // TakePhoto fills the first card still without a photo, here meters[0].
            TakePhoto(app, Photo4x3);
            // The app uploads one photo at a time (a new upload cancels the one under way): the user waits for the first.
            app.Phone.WaitFor(() => meters[0].CardType == CustomerMobile.Core.Models.Onboarding.MeterReadCardType.Completed);
            // Picking a photo fills the next card without one, meters[1].
            PickPhoto(app, Photo3x4);
            app.Touch("do SubmitCommand");

            app.Phone.WaitFor(() => meterReads.MeterReadScreenType == CustomerMobile.Core.Models.Onboarding.MeterReadScreenType.Completed);
            Assert.Equal("Thanks for your photos", meterReads.Title);
            // After submission the screen shows only the message and the title.
            Assert.Equal("We'll read your meters from them and let you know if we need anything else. | Thanks for your photos", app.Phone.Look());
            // The fake API keys uploads by order id and meter serial with a .jpg name.
            var uploads = app.Api.Store.Data["uploads"];
            // StartsWith allows parameters after the media type.
            Assert.StartsWith("image/jpeg", (string)uploads["ORD530001-M5300011.jpg"]["contentType"]);
            // The stand-in bitmap compresses to its format and size: each meter's upload is its own photo.
            Assert.Equal("PNG 4x3", Text(uploads["ORD530001-M5300011.jpg"]));
            Assert.Equal("PNG 3x4", Text(uploads["ORD530001-M5300012.jpg"]));
            // One read is recorded per meter, in the order the meters appear on screen.
            Assert.Equal(new[] { "M5300011", "M5300012" }, Order(app, "ORD530001")["meterReads"].AsArray().Select(r => (string)r["meterSerialNo"]));
        }

        [Fact]
        public async Task CalendarShowsEachDaysFreeSlotsWithinTheMonthsOnOffer()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var changeDate = OpenChangeDate(app);

            // February 2027 starts on a Monday: the week's first cell (Sunday) is empty.
            Assert.False(changeDate.CalendarItems[0].HasValue);
            Assert.Equal("1", changeDate.CalendarItems[1].Day);
            // One tuple per day, as (morning free, afternoon free), for days 1, 2, 4, 5, 6 and 9
            // of February.
            var free = new[] { 1, 2, 4, 5, 6, 9 }.Select(d => (Day(changeDate, d).IsAmAvailable, Day(changeDate, d).IsPmAvailable));
            // Monday both, Tuesday morning, Thursday afternoon, Friday and Saturday none, and Olive's own booking is taken.
            Assert.Equal(new[] { (true, true), (true, false), (false, true), (false, false), (false, false), (false, false) }, free);
            // Previous is off in the first month on offer, and next is on.
            Assert.False(changeDate.IsPreviousMonthButtonEnabled);
            Assert.True(changeDate.IsNextMonthButtonEnabled);

            // Tapping day 5, which has no free slot, leaves the step on 1, the day choice; the
            // second tap on next still leaves the calendar on March, the last month on offer.
            app.Touch("tap 5", "do NextMonthChevronTappedCommand", "do NextMonthChevronTappedCommand");
            Assert.Equal(1, changeDate.SelectedStep);
            Assert.Equal("March 2027", changeDate.CurrentMonthTitle);
            Assert.True(changeDate.IsPreviousMonthButtonEnabled);
            Assert.False(changeDate.IsNextMonthButtonEnabled);

            // On 2 March the morning is free and the afternoon is taken.
            app.Touch("tap 2");
            Assert.True(changeDate.IsAmOptionAvailable);
            Assert.False(changeDate.IsPmOptionAvailable);
            Assert.Equal("The afternoon is fully booked", changeDate.PmOptionUnavailableMessage);
            // Selecting a slot that isn't available leaves it unselected.
            app.Touch("do PmOptionSelected");
            Assert.False(changeDate.IsPmOptionSelected);
        }

        [Fact]
        public async Task ChangeDateGoesDayThenTimeThenConfirmationBeforeItCanBeSubmitted()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var changeDate = OpenChangeDate(app);

            // Choosing a time before any day has been chosen is ignored.
            app.Touch("do AmOptionSelected");
            Assert.False(changeDate.IsAmOptionSelected);
            // Choosing a day moves the flow from step 1 to step 2, the time.
            app.Touch("tap 1");
            Assert.Equal(2, changeDate.SelectedStep);
            app.Touch("do AmOptionSelected");
            // Choosing a time moves the flow to step 3, the confirmation.
            Assert.Equal(3, changeDate.SelectedStep);
            // Submit also waits for the confirmation box to be ticked.
            Assert.False(changeDate.IsSubmitButtonEnabled);
            app.Touch("flip IsConfirmationTicked");
            Assert.True(changeDate.IsSubmitButtonEnabled);

            // Another day drops the chosen time until one is chosen again.
            app.Touch("tap 3");
            Assert.False(changeDate.IsAmOptionSelected);
            Assert.False(changeDate.IsSubmitButtonEnabled);
        }

        [Fact]
        public async Task ChangeDateToATimeJustTakenShowsTheServersMessage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            OpenChangeDate(app);
            app.Touch("tap 1", "do AmOptionSelected", "flip IsConfirmationTicked");
            // Meanwhile someone else books that morning.
            Order(app, "ORD530002")["availability"][0]["am"] = false;

            app.Touch("do SubmitCommand");

            // Alert returns the dialog now on screen; its message is the one the server sent.
            Assert.Equal("Sorry, that time has just been booked. Please choose another time.", app.Alert().Message);
            // The booking in the store stays on the old date.
            Assert.Equal("2027-02-09", (string)Order(app, "ORD530002")["installation"]["date"]);
            app.Tap("OK");
            // After OK the app leaves the change-date flow and returns to the tracking screen.
            app.Shows<TrackAddressServicesViewModel>();
        }

        [Fact]
        public async Task ConfirmingAnOrderConfirmedMeanwhileShowsTheServersMessage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Olive, "Password1");
            OpenTracking(app);
            app.Touch("tap Confirm details");
            var confirmation = app.Shows<OnboardingConfirmationViewModel>();
            app.Phone.WaitFor(() => confirmation.Items);
            // The order is marked confirmed only after the screen has loaded, so the screen still
            // offers the tick box and submit.
            Order(app, "ORD530001")["confirmed"] = true;

            app.Touch("do SubmitButtonTappedCommand");
            // Submitting without the tick shows no dialog; nothing happens until the box is
            // ticked.
            Assert.Empty(app.Phone.Dialogs);
            app.Touch("flip IsConfirmationBoxTicked", "do SubmitButtonTappedCommand");

            Assert.Equal("Your order details have already been confirmed.", app.Alert().Message);
            app.Tap("OK");
            app.Shows<TrackAddressServicesViewModel>();
        }

        [Fact]
        public async Task SubmitIsEnabledOnlyWhileEveryMeterHasAPhoto()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var meterReads = OpenMeterReads(app);
            var meters = meterReads.MeterReadItems;

            // TouchOnce reports a disabled command as this text instead of running it.
            Assert.Equal("SubmitCommand is disabled", app.TouchOnce("do SubmitCommand"));
            TakePhoto(app, Photo4x3);
            // Waits until the first meter's upload has finished.
            app.Phone.WaitFor(() => meters[0].UploadedImage);
            Assert.Equal("SubmitCommand is disabled", app.TouchOnce("do SubmitCommand"));
            TakePhoto(app, Photo3x4);
            // The second photo goes to the second meter, and Submit turns on once both meters have
            // one.
            app.Phone.WaitFor(() => meterReads.IsSubmitButtonEnabled);
            // Removing the first meter's photo clears its image, so Submit is disabled again.
            app.Touch("do CancelUploadCommand #1");
            Assert.Null(meters[0].UploadedImage);
            Assert.Equal("SubmitCommand is disabled", app.TouchOnce("do SubmitCommand"));
        }

        [Fact]
        public async Task MeterReadsSentMeanwhileRefuseTheUploadAndThenTheScreen()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var meterReads = OpenMeterReads(app);
            // Meanwhile the reads come in another way: the upload URLs no longer take photos.
            Order(app, "ORD530001")["meterReads"] = new JsonArray();

            TakePhoto(app, Photo4x3);

            // The failed upload shows a generic message, the card is left without a photo and the
            // store holds no uploads at all.
            Assert.Equal("Something went wrong. Please try again later.", app.Alert().Message);
            Assert.Null(meterReads.MeterReadItems[0].UploadedImage);
            Assert.Null(app.Api.Store.Data["uploads"]);
            app.Tap("OK");
            app.Touch("tap toolbar_back_button");
            app.Shows<TrackAddressServicesViewModel>();
            // From the tracking screen, the same action now brings up a message instead of opening
            // the meter screen.
            app.Touch("tap Send meter photos");
            Assert.Equal("We already have your meter reads for this order. Thanks!", app.Alert().Message);
        }

        // Logs Olive in and gives the dashboard's card of her power order (the one that waits for her).
        static TrackYourOrderCardViewModel PowerCard(TestApp app, DashboardViewModel dashboard = null)
        {
            // Uses the dashboard passed in, or else logs in to get one.
            dashboard ??= app.LogIn(Olive, "Password1");
            // PagedViewModels may be null until it loads; WaitFor retries until the
            // track-your-order page is there.
            var page = app.Phone.WaitFor(() => dashboard.PagedViewModels?.OfType<TrackYourOrderPagedViewModel>().FirstOrDefault());
            // Single throws unless there is exactly one address with exactly one card, so an extra
            // one fails the test.
            return page.TrackYourOrderAddresses.Single().TrackYourOrderItems.Single();
        }

        // Taps the dashboard's card of the address.
        static TrackAddressServicesViewModel OpenTracking(TestApp app)
        {
            // HeaderTappedCommand belongs to the dashboard's track-your-order card.
            app.Touch("do HeaderTappedCommand");
            var tracking = app.Shows<TrackAddressServicesViewModel>();
            app.Phone.WaitFor(() => tracking.OrderViewModels.Count > 0);
            return tracking;
        }

        /// <summary>
        /// Single requires the order to appear in exactly one tab.
        /// </summary>
        static TrackYourOrderItemViewModel[] Steps(TrackAddressServicesViewModel tracking, string orderId) =>
            tracking.OrderViewModels.Single(o => o.OrderId == orderId).Sections[0].Items.OfType<TrackYourOrderItemViewModel>().ToArray();

        // The steps as the tracking screen under the current one shows them now.
        static TrackYourOrderItemViewModel[] Steps(TestApp app, string orderId) =>
            Steps(app.Phone.Activities.Select(TestApp.ViewModelOf).OfType<TrackAddressServicesViewModel>().Single(), orderId);

        // From the dashboard through the tracking screen's first tab (broadband) to the installation's "Change date".
        static ChangeDateViewModel OpenChangeDate(TestApp app)
        {
            app.LogIn(Olive, "Password1");
            OpenTracking(app);
            // The broadband accordion is opened first so that its Change date action can be
            // tapped.
            app.Touch("tap accordion_broadband", "tap Change date");
            var changeDate = app.Shows<ChangeDateViewModel>();
            // The date picker shows once the calendar data has loaded, so the tests can read it at
            // once.
            app.Phone.WaitFor(() => changeDate.IsDatePickerVisible);
            return changeDate;
        }

        // From the dashboard through the tracking screen to the power order's "Send meter photos".
        static MeterReadsViewModel OpenMeterReads(TestApp app)
        {
            app.LogIn(Olive, "Password1");
            OpenTracking(app);
            // Waits for a quiet second, giving up after five, so the toggle below runs after the
            // current step has opened.
            app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5)); // the current step has opened
            app.Touch("do ToggleCellExpansionCommand Send your meter reads", "tap Send meter photos");
            var meterReads = app.Shows<MeterReadsViewModel>();
            app.Phone.WaitFor(() => meterReads.MeterReadItems.Length > 0);
            return meterReads;
        }

        /// <summary>
        /// Two different photos, so each upload can be matched to the photo it came from.
        /// </summary>
        static readonly byte[] Photo4x3 = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAADklEQVR4nGNoQAIMODkAXzYSAY5zHKsAAAAASUVORK5CYII=");
        static readonly byte[] Photo3x4 = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAAECAIAAADETxJQAAAADklEQVR4nGNogAEGvCwAaDcSAR39xeEAAAAASUVORK5CYII=");

        // The user taps the camera on the first meter card still without a photo; the phone's camera takes this photo (it
        // saves it where the app asked).
        static void TakePhoto(TestApp app, byte[] photo)
        {
            // OtherApp only returns an intent sent after this tap; the camera is addressed on the
            // first card still without a photo.
            var capture = OtherApp(app, () => app.Touch("do SelectCameraCommand #1"));
            Assert.Equal(MediaStore.ActionImageCapture, capture.Action);
            // "photo <path>" hands the saved file back to the app as the result of the other app.
            app.Touch("photo " + Saved(app, photo));
        }

        // The user taps "browse for a photo" (a link in the card's text) and picks one saved on the phone.
        static void PickPhoto(TestApp app, byte[] photo)
        {
            // Browsing opens a chooser intent instead of the camera.
            Assert.Equal(Intent.ActionChooser, OtherApp(app, () => app.Touch("tap browse for a photo")).Action);
            app.Touch("photo " + Saved(app, photo));
        }

        static string Saved(TestApp app, byte[] photo)
        {
            // Every photo is saved to the same path just before it is handed over.
            var saved = Path.Combine(app.DataDirectory, "meter.png");
            File.WriteAllBytes(saved, photo);
            return saved;
        }

        static Intent OtherApp(TestApp app, Action tap)
        {
            int before;
            // The list is read under its own lock, both here and inside the wait below.
            lock (app.Phone.OtherAppIntents) before = app.Phone.OtherAppIntents.Count;
            tap();
            // Skip(before) passes over intents sent earlier; FirstOrDefault gives null until a new
            // one arrives, and WaitFor retries until then.
            return app.Phone.WaitFor(() => { lock (app.Phone.OtherAppIntents) return app.Phone.OtherAppIntents.Skip(before).FirstOrDefault(); });
        }

        /// <summary>
        /// The upload's content is base64; it is decoded to ASCII text so it can be compared as a
        /// string.
        /// </summary>
        static string Text(JsonNode upload) => System.Text.Encoding.ASCII.GetString(Convert.FromBase64String((string)upload["content"]));

        /// <summary>
        /// Matches by the Day text, so empty cells never match; Single throws if the day is
        /// missing.
        /// </summary>
        static CalendarDayModel Day(ChangeDateViewModel changeDate, int day) => changeDate.CalendarItems.Single(d => d.Day == day.ToString());

        /// <summary>
        /// Returns the live JSON node in the store, so assigning to it changes what the server sees
        /// from then on.
        /// </summary>
        static JsonNode Order(TestApp app, string orderId) =>
            app.Api.Store.Customer(Olive)["orders"].AsArray().Single(o => (string)o["orderId"] == orderId);
    }
}
