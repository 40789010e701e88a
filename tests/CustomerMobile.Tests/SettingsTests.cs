// Settings, feedback, survey, what's new, tutorial, chat and leave a message, help and
// support. Sol Settings (540001) has reminders with push on, a mobile number, full payment settings and two new
// features; Pat Plain (540002) has no mobile number and no banking or SmoothPay in the app; Sue Survey (540003) is
// offered a survey with the response to her feedback.
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Chat;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Settings;
using CustomerMobile.Core.ViewModels.Settings.Feedback;
using CustomerMobile.Core.ViewModels.WhatsNew;
using CustomerMobile.Droid.Services;
using CustomerMobile.Droid.Views;
using CustomerMobile.Droid.Views.Chat;
using MvvmCross;
using selvavan.ci;
using Xunit;

namespace CustomerMobile.Tests
{
    /// <summary>
    /// Each test starts its own TestApp and disposes it through await using, so no app is reused
    /// between tests. Server-side state is read back from app.Api.Store, keyed by the customer's
    /// e-mail.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Login e-mails of the three seeded customers. All three share one password, which
        /// OpenSettings, OpenFeedback and the tests that log in directly pass to app.LogIn.
        /// </summary>
        const string Sol = "sol.settings@example.com", Pat = "pat.plain@example.com", Sue = "sue.survey@example.com", Password = "Password1";

        [Fact]
        public async Task SettingsSwitchesAreSavedAndReadBack()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var settings = OpenSettings(app, Sol);
            // For Sol, Rows flattens the sections into three switch rows (reminders on, SMS off,
            // push on) followed by four payment action rows.
            Assert.Equal(new[] { "Notifications", "Payments" }, settings.Sections.Select(s => s.HeaderText));
            Assert.Equal(new[] { "Bill reminders: on", "SMS notifications: off", "Push notifications: on", "Manage cards", "Manage bank accounts", "Set up direct debit", "Set up SmoothPay" }, Rows(settings));

            // Toggle returns only after Sections has been replaced, so the Reminder read below
            // sees what the server saved rather than the state before the flip.
            Toggle(app, settings, "SMS notifications");
            Assert.True((bool)Reminder(app, Sol)["sendSMS"]);
            Toggle(app, settings, "Bill reminders");
            Assert.False((bool)Reminder(app, Sol)["notify"]);
            // With reminders off, the SMS and push switches are no longer listed, so Manage cards
            // directly follows the reminders row.
            Assert.Equal(new[] { "Bill reminders: off", "Manage cards" }, Rows(settings).Take(2));

            // Going back and reopening Settings yields a new SettingsViewModel. The row it shows
            // therefore comes from a fresh load, not from the previous screen's objects.
            app.Phone.Back();
            TapMenu(app, "Settings");
            settings = app.Shows<SettingsViewModel>();
            app.Phone.WaitFor(() => settings.Sections);
            Assert.Equal("Bill reminders: off", Rows(settings)[0]);
            Toggle(app, settings, "Bill reminders");
            // Turning reminders back on brings the SMS row back with the value saved earlier in
            // this test, which is on.
            Assert.Equal(new[] { "Bill reminders: on", "SMS notifications: on" }, Rows(settings).Take(2));
        }

        [Fact]
        public async Task PushWithoutOsPermissionOffersTheOsSettings()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // The notification permission is switched back on in finally, so a failed assertion
            // does not leave it off after this test.
            try
            {
                app.Touch("notifications off");
                var settings = OpenSettings(app, Sol);
                // With notifications off for the app, the push row shows off even though the
                // server record still holds sendPushNotification as true.
                Assert.Contains("Push notifications: off", Rows(settings));

                // The switch is flipped directly rather than through Toggle, because the expected
                // outcome here is an alert and an unchanged row, not a reloaded Sections.
                app.Touch("flip IsSwitchedOn \"Push notifications\"");
                var alert = app.Alert();
                Assert.Equal("Notifications are turned off for this app. Turn them on in your phone settings.", alert.Message);
                app.Tap("Go to settings");

                // Go to settings leaves the app for the system's app-details screen. That screen
                // is seen as the last intent sent to another app.
                Assert.Equal("android.settings.APPLICATION_DETAILS_SETTINGS", app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault()).Action);
                Assert.Contains("Push notifications: off", Rows(settings));
                // The refused flip never reached the server, so the stored push preference is
                // still true.
                Assert.True((bool)Reminder(app, Sol)["sendPushNotification"]);
            }
            finally { app.Touch("notifications on"); }
        }

        [Fact]
        public async Task SwitchTheServerRefusesIsTurnedBack()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // Pat's server refuses the SMS change. Toggle still returns because Sections is
            // reloaded, and the row goes back to off.
            var settings = OpenSettings(app, Pat);

            Toggle(app, settings, "SMS notifications");

            Assert.Contains("SMS notifications: off", Rows(settings));
            Assert.False((bool)Reminder(app, Pat)["sendSMS"]);
        }

        [Fact]
        public async Task PaymentRowsFollowPaymentSettingsAndActionsNotAllowedOfferACall()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var settings = OpenSettings(app, Pat);
            // Skip(3) passes over the three switch rows. Pat has no Manage bank accounts row.
            Assert.Equal(new[] { "Manage cards", "Set up direct debit", "Set up SmoothPay" }, Rows(settings).Skip(3));

            // Direct debit gives a plain refusal that has only OK, while SmoothPay offers Call us.
            app.Touch("do ItemSelectedCommand Set up direct debit");
            Assert.Equal("This cannot be done in the app. Please call us.", app.Alert().Message);
            app.Tap("OK");
            app.Touch("do ItemSelectedCommand Set up SmoothPay");
            Assert.Equal("SmoothPay for this account is set up over the phone.", app.Alert().Message);
            app.Tap("Call us");

            var dial = app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault());
            // ActionDial opens the dialler with the number filled in; the call itself is not
            // placed.
            Assert.Equal((Intent.ActionDial, "tel:0800000000"), (dial.Action, dial.Data.ToString()));
        }

        [Fact]
        public async Task FeedbackIsSentAndThanked()
        {
            await using var app = await TestApp.StartAsync(registered: true);

            // SendFeedback taps the fourth star, types the text and submits, then returns the
            // success screen.
            var success = SendFeedback(app, Sol, "Star4Clicked", "Paying is quick now.");

            Assert.Equal("Thank you for your feedback.", success.SuccessMessage.Message);
            // Assert.Single proves that exactly one feedback record was stored. The accountNumber
            // is the one seeded for Sol.
            var sent = Assert.Single(app.Api.Store.Customer(Sol)["feedback"].AsArray());
            Assert.Equal((4, "Paying is quick now.", 1400001L), ((int)sent["starRating"], (string)sent["feedBack"], (long)sent["accountNumber"]));
        }

        [Fact]
        public async Task FeedbackNeedsARatingOrTextAndClosingWithTextAsksFirst()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var feedback = OpenFeedback(app, Sol);
            // TouchOnce returns a description of what the command did. With no rating and no text,
            // Submit reports that it is disabled.
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));

            app.Touch("do Star2Clicked");
            Assert.True(feedback.IsSubmitButtonEnabled);
            // Tapping the same star a second time clears the rating back to 0, which disables
            // Submit again.
            app.Touch("do Star2Clicked");
            Assert.Equal(0, Item<FormFeedbackTextViewModel>(feedback).Rating);
            Assert.Equal("Submit is disabled", app.TouchOnce("do Submit"));
            // Text alone, with no rating, is enough to enable Submit.
            app.Touch("set FeedbackText Hello");
            Assert.True(feedback.IsSubmitButtonEnabled);

            // Back with unsent text asks for confirmation first. Cancel keeps the very same
            // FeedbackViewModel instance; OK discards it, returns to the dashboard and stores
            // nothing.
            app.Phone.Back();
            Assert.Equal("Your feedback has not been sent. Close and lose it?", app.Alert().Message);
            app.Tap("Cancel");
            Assert.Same(feedback, app.Shows<FeedbackViewModel>());
            app.Phone.Back();
            app.Tap("OK");
            app.Shows<DashboardViewModel>();
            Assert.Empty(app.Api.Store.Customer(Sol)["feedback"].AsArray());
        }

        [Fact]
        public async Task SurveyComingWithAResponseIsAnsweredAndStored()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // A rating with null text is enough to send. The response to Sue's feedback carries a
            // survey.
            SendFeedback(app, Sue, "Star5Clicked", null);

            // SurveyShown waits until the survey dialog fragment is attached to the top activity
            // and its DataContext is a SurveyViewModel.
            var survey = SurveyShown(app);
            Assert.Equal(new[] { "How easy was it to send us your feedback?", "How likely are you to recommend us to a friend?" }, survey.SurveyItemsViewModel.Select(i => i.Title));
            Assert.Equal(("Submit", "No thanks", "Maybe later"), (survey.SubmitButtonText, survey.NoThanksButtonText, survey.MaybeLaterButtonText));
            // Each question shows its ratings 1 to 5: the first question's 4, then the second's 5.
            app.Touch("tap 4 #1");
            // With only the first of the two questions answered, Submit stays disabled.
            Assert.Equal("SubmitCommand is disabled", app.TouchOnce("do SubmitCommand"));
            app.Touch("tap 5 #2", "do SubmitCommand");

            // Answers are stored in question order, with each value held as a string: question 1
            // got "4" and question 2 got "5".
            var stored = app.Phone.WaitFor(() => Survey(app)["answers"]);
            Assert.Equal("[{\"Id\":1,\"Value\":\"4\"},{\"Id\":2,\"Value\":\"5\"}]", stored.ToJsonString());
            Assert.Equal("submitted", (string)Survey(app)["status"]);
            // Once the survey is submitted the dialog is dismissed, so the fragment lookup returns
            // null.
            app.Phone.WaitFor(() => SurveyView(app) == null);
        }

        [Fact]
        public async Task SurveyIsNotShownWhileAChatIsActive()
        {
            // The old AccountKey is saved and restored in finally, because
            // SelvaVanConfiguration.Instance is shared and the chat key would otherwise stay set
            // after this test.
            var accountKey = SelvaVanConfiguration.Instance.Data["AccountKey"];
            SelvaVanConfiguration.Instance.Data["AccountKey"] = "pelbedor-mobile";
            try
            {
                await using var app = await TestApp.StartAsync(registered: true);
                app.LogIn(Sue, Password);
                TapMenu(app, "Chat to us");
                var chat = ChatShown(app);
                // The chat must be both available and connected; otherwise the check below would
                // not be testing the survey against an active chat.
                Assert.True(chat.IsChatAvailable && chat.IsChatConnected);
                // The chat panel goes with back; the chat goes on.
                app.Touch("back");

                // A null email skips LogIn, since Sue is already logged in.
                SendFeedback(app, null, "Star3Clicked", null);
                // Waiting for the app to go quiet gives a survey time to appear if it were going
                // to. Afterwards the server still records the survey as offered and no dialog
                // exists.
                app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));

                Assert.Equal("offered", (string)Survey(app)["status"]);
                Assert.Null(SurveyView(app));
            }
            finally
            {
                SelvaVanConfiguration.Instance.Data["AccountKey"] = accountKey;
            }
        }

        [Fact]
        public async Task WhatsNewShowsNewFeaturesOnceAndSendsThemSeen()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);

            // What's New appears on the first restart after logging in.
            app.Restart();
            var whatsNew = app.Shows<WhatsNewViewModel>();
            Assert.Equal(new[] { "Pay with a saved card", "Chat to us" }, whatsNew.Features.Select(f => f.Title));
            // Every feature is marked seen on the server once the screen shows, before Done is
            // ever tapped.
            app.Phone.WaitFor(() => app.Api.Store.Customer(Sol)["whatsNew"].AsArray().All(f => (bool)f["seen"]));
            app.Touch("swipe Chat to us", "do DoneButtonCommand");
            app.Shows<DashboardViewModel>();

            app.Restart();
            app.Shows<DashboardViewModel>();
            // The app is allowed to settle first, so a late What's New would still show up in the
            // Transcript.
            app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));
            Assert.DoesNotContain(nameof(WhatsNewViewModel), app.Phone.Transcript);
        }

        [Fact]
        public async Task TutorialShowsOnFirstLoginAndSkipRecordsIt()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.Shows<LoginViewModel>();
            app.Touch("set UsernameTextField.Text " + Pat, "set PasswordTextField.Text " + Password, "do LogIn");

            // A first login by Pat, with no stored tutorial build number, opens the tutorial.
            var tutorial = app.Shows<TutorialViewModel>();
            Assert.Equal("Skip", tutorial.SkipButtonTitle);
            app.Touch("do SkipTutorialButtonCommand");

            app.Shows<DashboardViewModel>();
            // Skipping stores the build the tutorial was shown in, "1", locally, and marks
            // tutorialSeen on the server.
            Assert.Equal("1", Mvx.IoCProvider.Resolve<ISecureStorageService>().GetValue("Storage.LastDisplayedTutorialBuildNumber"));
            Assert.True(app.Phone.WaitFor(() => (bool?)app.Api.Store.Customer(Pat)["tutorialSeen"]));
        }

        [Fact]
        public async Task TutorialReturnsOnlyWhenTheBuildItWasLastShownInIsBelowTheMinimum()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Pat, Password);

            app.Restart();
            app.Shows<DashboardViewModel>();
            app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));
            // With "1" stored, a restart shows no tutorial.
            Assert.DoesNotContain(nameof(TutorialViewModel), app.Phone.Transcript);

            // Storing "0" puts the last-shown build below the minimum, so the next restart shows
            // the tutorial again.
            Mvx.IoCProvider.Resolve<ISecureStorageService>().Store("Storage.LastDisplayedTutorialBuildNumber", "0");
            app.Restart();
            app.Shows<TutorialViewModel>();
        }

        [Fact]
        public async Task UnavailableChatOffersToLeaveAMessage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);
            TapMenu(app, "Help and support");
            // Help and support offers a message once it knows that chat is not available; the chat panel then says so.
            app.Touch("tap Leave us a message");

            // The chat fragment's View does not exist until the panel is laid out, so it is waited
            // for before the message text is looked up.
            var message = app.Phone.WaitFor(() => ChatView(app)?.View).FindViewById<TextView>(CustomerMobile.Droid.Resource.Id.buttomMessageText);
            Assert.True(message.IsShown);
            Assert.Equal("Chat is not available right now.", message.Text);
            // The button's text identifies which LeaveUsCommand to run. It opens the contact-us
            // form in an authenticated web view.
            app.Touch("do LeaveUsCommand \"LEAVE US A MESSAGE\"");

            var form = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("Leave us a message", form.Title);
            Assert.EndsWith("contact-us", form.UrlString);
        }

        [Fact]
        public async Task HelpAndSupportOpensFaqsAndEnquiryAndCallsUs()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);
            TapMenu(app, "Help and support");

            // Each page opens as an AuthenticatedWebViewModel, told apart by its title and URL
            // ending. Back returns to Help and support between pages.
            app.Touch("do FaqsTappedCommand");
            var faqs = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("FAQs", faqs.Title);
            Assert.EndsWith("faq", faqs.UrlString);
            app.Phone.Back();
            app.Shows<HelpAndSupportViewModel>();
            app.Touch("do EnquiryTappedCommand");
            var enquiry = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("Contact us", enquiry.Title);
            Assert.EndsWith("contact-us", enquiry.UrlString);
            app.Phone.Back();
            app.Shows<HelpAndSupportViewModel>();
            app.Touch("do CallUsTappedCommand");

            var dial = app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault());
            Assert.Equal((Intent.ActionDial, "tel:0800000000"), (dial.Action, dial.Data.ToString()));
        }

        // Opens the dashboard's menu drawer and taps an item.
        static void TapMenu(TestApp app, string title)
        {
            // Requiring the dashboard first makes sure the drawer being opened is the dashboard's.
            app.Shows<DashboardViewModel>();
            app.Touch("tap hamburger_menu_icon", "do Action " + title);
        }

        static SettingsViewModel OpenSettings(TestApp app, string email)
        {
            app.LogIn(email, Password);
            TapMenu(app, "Settings");
            var settings = app.Shows<SettingsViewModel>();
            // Sections stays null until the rows have loaded, so the caller gets a screen with
            // rows already present.
            app.Phone.WaitFor(() => settings.Sections);
            return settings;
        }

        // The rows of the settings screen as shown: switches with their state, then the payment actions.
        static string[] Rows(SettingsViewModel settings) => settings.Sections.SelectMany(s => s.Items)
            .Select(i => i is FormSwitchLineItemViewModel s ? $"{s.TitleText}: {(s.IsSwitchedOn ? "on" : "off")}" : ((FormButtonLineItemViewModel)i).TitleText).ToArray();

        // The user flips a switch; the screen reloads its rows once the server has answered.
        static void Toggle(TestApp app, SettingsViewModel settings, string title)
        {
            var before = settings.Sections;
            app.Touch($"flip IsSwitchedOn \"{title}\"");
            app.Phone.WaitFor(() => settings.Sections != before);
        }

        /// <summary>
        /// Single throws if the form holds no item of type T, or more than one.
        /// </summary>
        static T Item<T>(BaseModalFormViewModel form) where T : FormSectionItemViewModel => form.Sections.SelectMany(s => s.Items).OfType<T>().Single();

        /// <summary>
        /// The first notificationSettings entry holds the reminder flags notify, sendSMS and
        /// sendPushNotification.
        /// </summary>
        static JsonNode Reminder(TestApp app, string email) => app.Api.Store.Customer(email)["notificationSettings"][0];

        // Logs in (unless email is null) and opens Feedback from the menu.
        static FeedbackViewModel OpenFeedback(TestApp app, string email)
        {
            if (email != null) app.LogIn(email, Password);
            TapMenu(app, "Feedback");
            return app.Shows<FeedbackViewModel>();
        }

        /// <summary>
        /// Returns once the success screen shows. A null text skips typing.
        /// </summary>
        static SuccessMessageViewModel SendFeedback(TestApp app, string email, string star, string text)
        {
            OpenFeedback(app, email);
            app.Touch("do " + star);
            if (text != null) app.Touch("set FeedbackText " + text);
            app.Touch("do Submit");
            return app.Shows<SuccessMessageViewModel>();
        }

        /// <summary>
        /// Always reads Sue's first survey, whichever customer the test used.
        /// </summary>
        static JsonNode Survey(TestApp app) => app.Api.Store.Customer(Sue)["surveys"][0];

        /// <summary>
        /// Returns null when the top activity is not a FragmentActivity or holds no fragment with
        /// that tag.
        /// </summary>
        static SurveyView SurveyView(TestApp app) =>
            (app.Phone.Top as FragmentActivity)?.SupportFragmentManager.FindFragmentByTag("SURVEY_DIALOG_FRAGMENT_KEY") as SurveyView;

        static SurveyViewModel SurveyShown(TestApp app) => app.Phone.WaitFor(() => SurveyView(app)?.DataContext as SurveyViewModel);

        static ChatView ChatView(TestApp app) =>
            (app.Phone.Showing as FragmentActivity)?.SupportFragmentManager.FindFragmentByTag(ChatNavigatorService.CHAT_DIALOG_FRAGMENT_KEY) as ChatView;

        /// <summary>
        /// WaitFor keeps polling until the chat fragment is present and bound to its view model.
        /// </summary>
        static ChatViewModel ChatShown(TestApp app) => app.Phone.WaitFor(() => ChatView(app)?.DataContext as ChatViewModel);
    }
}
