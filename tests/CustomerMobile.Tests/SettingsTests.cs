// J20 settings, J44 feedback, J45 survey, J46 what's new, J47 tutorial, J48 chat and leave a message, J49 help and
// support. Sol Settings (540001) has reminders with push on, a mobile number, full payment settings and two new
// features; Pat Plain (540002) has no mobile number and no banking or SmoothPay in the app; Sue Survey (540003) is
// offered a survey with the response to her feedback.
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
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
using CustomerMobile.Droid.Views.Menu;
using MvvmCross;
using MvvmCross.Commands;
using selvavan.ci;
using Xunit;

namespace CustomerMobile.Tests
{
    public class SettingsTests
    {
        const string Sol = "sol.settings@example.com", Pat = "pat.plain@example.com", Sue = "sue.survey@example.com", Password = "Password1";

        [Fact]
        public async Task SettingsSwitchesAreSavedAndReadBack() // J20
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var settings = OpenSettings(app, Sol);
            Assert.Equal(new[] { "Notifications", "Payments" }, settings.Sections.Select(s => s.HeaderText));
            Assert.Equal(new[] { "Bill reminders: on", "SMS notifications: off", "Push notifications: on", "Manage cards", "Manage bank accounts", "Set up direct debit", "Set up SmoothPay" }, Rows(settings));

            Toggle(app, settings, "SMS notifications", true);
            Assert.True((bool)Reminder(app, Sol)["sendSMS"]);
            Toggle(app, settings, "Bill reminders", false);
            Assert.False((bool)Reminder(app, Sol)["notify"]);
            Assert.Equal(new[] { "Bill reminders: off", "Manage cards" }, Rows(settings).Take(2));

            app.Phone.Back();
            TapMenu(app, "Settings");
            settings = app.Shows<SettingsViewModel>();
            app.Phone.WaitFor(() => settings.Sections);
            Assert.Equal("Bill reminders: off", Rows(settings)[0]);
            Toggle(app, settings, "Bill reminders", true);
            Assert.Equal(new[] { "Bill reminders: on", "SMS notifications: on" }, Rows(settings).Take(2));
        }

        [Fact]
        public async Task PushWithoutOsPermissionOffersTheOsSettings()
        {
            ActivityThread.NotificationsEnabled = false;
            try
            {
                await using var app = await TestApp.StartAsync(registered: true);
                var settings = OpenSettings(app, Sol);
                var push = Item<FormSwitchLineItemViewModel>(settings, "Push notifications");
                Assert.False(push.IsSwitchedOn);

                app.OnPhone(() => push.IsSwitchedOn = true);
                var alert = app.Alert();
                Assert.Equal("Notifications are turned off for this app. Turn them on in your phone settings.", alert.Message);
                app.Tap("Go to settings");

                Assert.Equal("android.settings.APPLICATION_DETAILS_SETTINGS", app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault()).Action);
                Assert.Contains("Push notifications: off", Rows(settings));
                Assert.True((bool)Reminder(app, Sol)["sendPushNotification"]);
            }
            finally
            {
                ActivityThread.NotificationsEnabled = true;
            }
        }

        [Fact]
        public async Task SwitchTheServerRefusesIsTurnedBack()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var settings = OpenSettings(app, Pat);

            Toggle(app, settings, "SMS notifications", true);

            Assert.Contains("SMS notifications: off", Rows(settings));
            Assert.False((bool)Reminder(app, Pat)["sendSMS"]);
        }

        [Fact]
        public async Task PaymentRowsFollowPaymentSettingsAndActionsNotAllowedOfferACall()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var settings = OpenSettings(app, Pat);
            Assert.Equal(new[] { "Manage cards", "Set up direct debit", "Set up SmoothPay" }, Rows(settings).Skip(3));

            TapRow(app, settings, "Set up direct debit");
            Assert.Equal("This cannot be done in the app. Please call us.", app.Alert().Message);
            app.Tap("OK");
            TapRow(app, settings, "Set up SmoothPay");
            Assert.Equal("SmoothPay for this account is set up over the phone.", app.Alert().Message);
            app.Tap("Call us");

            var dial = app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault());
            Assert.Equal((Intent.ActionDial, "tel:0800000000"), (dial.Action, dial.Data.ToString()));
        }

        [Fact]
        public async Task FeedbackIsSentAndThanked() // J44
        {
            await using var app = await TestApp.StartAsync(registered: true);

            var success = SendFeedback(app, Sol, stars => stars.Star4Clicked, "Paying is quick now.");

            Assert.Equal("Thank you for your feedback.", success.SuccessMessage.Message);
            var sent = Assert.Single(app.Api.Store.Customer(Sol)["feedback"].AsArray());
            Assert.Equal((4, "Paying is quick now.", 1400001L), ((int)sent["starRating"], (string)sent["feedBack"], (long)sent["accountNumber"]));
        }

        [Fact]
        public async Task FeedbackNeedsARatingOrTextAndClosingWithTextAsksFirst()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var feedback = OpenFeedback(app, Sol);
            var stars = Item<FormFeedbackTextViewModel>(feedback);
            Assert.False(feedback.IsSubmitButtonEnabled);

            app.OnPhone(() => stars.Star2Clicked.Execute());
            Assert.True(feedback.IsSubmitButtonEnabled);
            app.OnPhone(() => stars.Star2Clicked.Execute());
            Assert.Equal(0, stars.Rating);
            Assert.False(feedback.IsSubmitButtonEnabled);
            app.OnPhone(() => Item<FormFeedbackInputViewModel>(feedback).FeedbackText = "Hello");
            Assert.True(feedback.IsSubmitButtonEnabled);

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
        public async Task SurveyComingWithAResponseIsAnsweredAndStored() // J45
        {
            await using var app = await TestApp.StartAsync(registered: true);
            SendFeedback(app, Sue, stars => stars.Star5Clicked, null);

            var survey = SurveyShown(app);
            Assert.Equal(new[] { "How easy was it to send us your feedback?", "How likely are you to recommend us to a friend?" }, survey.SurveyItemsViewModel.Select(i => i.Title));
            Assert.Equal(("Submit", "No thanks", "Maybe later"), (survey.SubmitButtonText, survey.NoThanksButtonText, survey.MaybeLaterButtonText));
            app.OnPhone(() => survey.SurveyItemsViewModel[0].SelectRatingCommand.Execute("4"));
            Assert.False(survey.IsSubmitButtonEnabled);
            app.OnPhone(() => survey.SurveyItemsViewModel[1].SelectRatingCommand.Execute("5"));
            Assert.True(survey.IsSubmitButtonEnabled);
            app.OnPhone(() => survey.SubmitCommand.Execute());

            var stored = app.Phone.WaitFor(() => Survey(app)["answers"]);
            Assert.Equal("[{\"Id\":1,\"Value\":\"4\"},{\"Id\":2,\"Value\":\"5\"}]", stored.ToJsonString());
            Assert.Equal("submitted", (string)Survey(app)["status"]);
            app.Phone.WaitFor(() => SurveyView(app) == null);
        }

        [Fact]
        public async Task SurveyIsNotShownWhileAChatIsActive()
        {
            var accountKey = SelvaVanConfiguration.Instance.Data["AccountKey"];
            SelvaVanConfiguration.Instance.Data["AccountKey"] = "pelbedor-mobile";
            try
            {
                await using var app = await TestApp.StartAsync(registered: true);
                app.LogIn(Sue, Password);
                TapMenu(app, "Chat to us");
                var chat = ChatShown(app);
                Assert.True(chat.IsChatAvailable && chat.IsChatConnected);

                TapMenu(app, "Feedback");
                var feedback = app.Shows<FeedbackViewModel>();
                app.OnPhone(() => { Item<FormFeedbackTextViewModel>(feedback).Star3Clicked.Execute(); feedback.Submit.Execute(); });
                app.Shows<SuccessMessageViewModel>();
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
        public async Task WhatsNewShowsNewFeaturesOnceAndSendsThemSeen() // J46
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);

            app.Restart();
            var whatsNew = app.Shows<WhatsNewViewModel>();
            Assert.Equal(new[] { "Pay with a saved card", "Chat to us" }, whatsNew.Features.Select(f => f.Title));
            app.Phone.WaitFor(() => app.Api.Store.Customer(Sol)["whatsNew"].AsArray().All(f => (bool)f["seen"]));
            app.OnPhone(() => whatsNew.DoneButtonCommand.Execute());
            app.Shows<DashboardViewModel>();

            app.Restart();
            app.Shows<DashboardViewModel>();
            app.Phone.WaitUntilQuiet(TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(5));
            Assert.DoesNotContain(nameof(WhatsNewViewModel), app.Phone.Transcript);
        }

        [Fact]
        public async Task TutorialShowsOnFirstLoginAndSkipRecordsIt() // J47
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var login = app.Shows<LoginViewModel>();
            app.OnPhone(() => { login.UsernameTextField.Text = Pat; login.PasswordTextField.Text = Password; login.LogIn.Execute(); });

            var tutorial = app.Shows<TutorialViewModel>();
            Assert.Equal("Skip", tutorial.SkipButtonTitle);
            app.OnPhone(() => tutorial.SkipTutorialButtonCommand.Execute());

            app.Shows<DashboardViewModel>();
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
            Assert.DoesNotContain(nameof(TutorialViewModel), app.Phone.Transcript);

            Mvx.IoCProvider.Resolve<ISecureStorageService>().Store("Storage.LastDisplayedTutorialBuildNumber", "0");
            app.Restart();
            app.Shows<TutorialViewModel>();
        }

        [Fact]
        public async Task UnavailableChatOffersToLeaveAMessage() // J48
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);
            app.Phone.WaitFor(() => Menu(app).MenuItems.Any(i => i.Title == "Leave us a message"));
            TapMenu(app, "Help and support");
            var help = app.Shows<HelpAndSupportViewModel>();
            app.Phone.WaitFor(() => help.IsContentVisible);
            Assert.Equal("Leave us a message", help.ChatToUsTitle);

            app.OnPhone(() => help.ChatToUsTappedCommandAndroid.Execute());
            var chat = ChatShown(app);
            Assert.Equal(("Chat is not available right now.", "LEAVE US A MESSAGE"), (chat.MessageText, chat.MessageBtnText));
            app.OnPhone(() => chat.LeaveUsCommand.Execute());

            var form = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("Leave us a message", form.Title);
            Assert.EndsWith("contact-us", form.UrlString);
        }

        [Fact]
        public async Task HelpAndSupportOpensFaqsAndEnquiryAndCallsUs() // J49
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn(Sol, Password);
            TapMenu(app, "Help and support");
            var help = app.Shows<HelpAndSupportViewModel>();

            app.OnPhone(() => help.FaqsTappedCommand.Execute());
            var faqs = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("FAQs", faqs.Title);
            Assert.EndsWith("faq", faqs.UrlString);
            app.Phone.Back();
            app.Shows<HelpAndSupportViewModel>();
            app.OnPhone(() => help.EnquiryTappedCommand.Execute());
            var enquiry = app.Shows<AuthenticatedWebViewModel>();
            Assert.Equal("Contact us", enquiry.Title);
            Assert.EndsWith("contact-us", enquiry.UrlString);
            app.Phone.Back();
            app.Shows<HelpAndSupportViewModel>();
            app.OnPhone(() => help.CallUsTappedCommand.Execute());

            var dial = app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault());
            Assert.Equal((Intent.ActionDial, "tel:0800000000"), (dial.Action, dial.Data.ToString()));
        }

        static MenuViewModel Menu(TestApp app) =>
            ((MenuView)app.Phone.WaitFor(() => app.Phone.Showing as FragmentActivity).SupportFragmentManager
                .FindFragmentById(CustomerMobile.Droid.Resource.Id.navigation_menu_fragment)).ViewModel;

        // Taps an item of the dashboard's menu drawer.
        static void TapMenu(TestApp app, string title)
        {
            app.Shows<DashboardViewModel>();
            var item = app.Phone.WaitFor(() => Menu(app).MenuItems.FirstOrDefault(i => i.Title == title));
            app.OnPhone(() => item.Action.Execute());
        }

        static SettingsViewModel OpenSettings(TestApp app, string email)
        {
            app.LogIn(email, Password);
            TapMenu(app, "Settings");
            var settings = app.Shows<SettingsViewModel>();
            app.Phone.WaitFor(() => settings.Sections);
            return settings;
        }

        // The rows of the settings screen as shown: switches with their state, then the payment actions.
        static string[] Rows(SettingsViewModel settings) => settings.Sections.SelectMany(s => s.Items)
            .Select(i => i is FormSwitchLineItemViewModel s ? $"{s.TitleText}: {(s.IsSwitchedOn ? "on" : "off")}" : ((FormButtonLineItemViewModel)i).TitleText).ToArray();

        // The user flips a switch; the screen reloads its rows once the server has answered.
        static void Toggle(TestApp app, SettingsViewModel settings, string title, bool on)
        {
            var before = settings.Sections;
            var item = Item<FormSwitchLineItemViewModel>(settings, title);
            app.OnPhone(() => item.IsSwitchedOn = on);
            app.Phone.WaitFor(() => settings.Sections != before);
        }

        static void TapRow(TestApp app, SettingsViewModel settings, string title)
        {
            var row = Item<FormButtonLineItemViewModel>(settings, title);
            app.OnPhone(() => settings.ItemSelectedCommand.Execute(row));
        }

        static T Item<T>(BaseModalFormViewModel form, string title = null) where T : FormSectionItemViewModel =>
            form.Sections.SelectMany(s => s.Items).OfType<T>()
                .Single(i => title == null || ((i as FormSwitchLineItemViewModel)?.TitleText ?? (i as FormButtonLineItemViewModel)?.TitleText) == title);

        static JsonNode Reminder(TestApp app, string email) => app.Api.Store.Customer(email)["notificationSettings"][0];

        static FeedbackViewModel OpenFeedback(TestApp app, string email)
        {
            app.LogIn(email, Password);
            TapMenu(app, "Feedback");
            return app.Shows<FeedbackViewModel>();
        }

        static SuccessMessageViewModel SendFeedback(TestApp app, string email, Func<FormFeedbackTextViewModel, IMvxCommand> star, string text)
        {
            var feedback = OpenFeedback(app, email);
            app.OnPhone(() =>
            {
                star(Item<FormFeedbackTextViewModel>(feedback)).Execute();
                if (text != null) Item<FormFeedbackInputViewModel>(feedback).FeedbackText = text;
            });
            app.OnPhone(() => feedback.Submit.Execute());
            return app.Shows<SuccessMessageViewModel>();
        }

        static JsonNode Survey(TestApp app) => app.Api.Store.Customer(Sue)["surveys"][0];

        static SurveyView SurveyView(TestApp app) =>
            (app.Phone.Top as FragmentActivity)?.SupportFragmentManager.FindFragmentByTag("SURVEY_DIALOG_FRAGMENT_KEY") as SurveyView;

        static SurveyViewModel SurveyShown(TestApp app) => app.Phone.WaitFor(() => SurveyView(app)?.DataContext as SurveyViewModel);

        static ChatViewModel ChatShown(TestApp app) => app.Phone.WaitFor(() =>
            ((app.Phone.Showing as FragmentActivity)?.SupportFragmentManager.FindFragmentByTag(ChatNavigatorService.CHAT_DIALOG_FRAGMENT_KEY) as ChatView)?.DataContext as ChatViewModel);
    }
}
