// Session restore, log in, log out, the Welcome screen, registration, codes, passwords and their web pages,
// maintenance mode; then the rules they rest on.
using System.Text.Json.Nodes;
using Android.App;
using Android.Content;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Droid.Views;
using CustomerMobile.Droid.Views.Dashboard;
using CustomerMobile.Droid.Views.Menu;
using Xunit;

namespace CustomerMobile.Tests
{
    /// <summary>
    /// Tests started with registered: true open at Login, and those without it open at Welcome.
    /// Stored credentials are checked through Secure.
    /// </summary>
    public class SignInTests
    {
        const string NewCustomer = "new.customer@example.com";

        /// <summary>
        /// The customer record held by the test server, found by e-mail.
        /// </summary>
        static JsonObject Customer(TestApp app, string email) => app.Api.Store.Customer(email);

        [Fact]
        public async Task StoredLoginOpensDashboardOnNextStart()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // LogIn without arguments uses TestApp.Jane, as the secure-storage check below shows.
            app.LogIn();

            app.Restart();

            app.Shows<DashboardViewModel>();
            // Transcript lists the screens shown, so a restart with a stored login never passes
            // through LoginView.
            Assert.DoesNotContain("LoginView", app.Phone.Transcript);
        }

        [Fact]
        public async Task ExpiredSessionOpensLoginAfterTheLoggedOutAlert()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            // Revoking every token leaves nothing to refresh with, unlike the next test where only
            // the access token is revoked.
            app.Api.Tokens.RevokeAll();

            app.Restart();

            var alert = app.Alert();
            Assert.Equal(("Logged out", "Your session has ended. Please log in again."), (alert.Title, alert.Message));
            app.Tap("OK");
            app.Shows<LoginViewModel>();
        }

        [Fact]
        public async Task RevokedAccessTokenIsRefreshedAndTheCallRetried()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            // Only the stored access token is revoked. The app refreshes it and stores a new one
            // under the same key, which the server accepts as an access token.
            app.Api.Tokens.Revoke(Secure(app, "Storage.AuthenticationToken"));

            app.Restart();

            app.Shows<DashboardViewModel>();
            Assert.NotNull(app.Api.Tokens.EmailFor("Bearer " + Secure(app, "Storage.AuthenticationToken"), "Bearer", CustomerApi.TokenKind.Access));
        }

        [Fact]
        public async Task LogInOpensDashboard()
        {
            await using var app = await TestApp.StartAsync(registered: true);

            var dashboard = app.LogIn();

            Assert.NotNull(dashboard);
            // A login records both the user and the logged-in flag in secure storage.
            Assert.Equal(TestApp.Jane, Secure(app, "LastLoggedInUser"));
            Assert.Equal("true", Secure(app, "Storage.IsUserLoggedInKey"));
        }

        [Theory]
        [InlineData(TestApp.Jane, "not-the-password", "Your email or password is incorrect.")]
        [InlineData("noauthority@example.com", "Password1", "You do not have authority to use this account in the app. Please contact us.")]
        [InlineData("locked@example.com", "Password1", "Your account has been locked after too many unsuccessful attempts. Please try again later or contact us.")]
        public async Task RefusedLogInShowsWhyAndStaysOnLogin(string email, string password, string message)
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var login = app.Shows<LoginViewModel>();

            app.Touch($"set UsernameTextField.Text {email}", $"set PasswordTextField.Text {password}", "do LogIn");

            Assert.Equal(message, app.Alert().Message);
            // The same instance proves the app stayed on the login screen rather than reopening
            // it.
            Assert.Same(login, app.Shows<LoginViewModel>());
        }

        [Fact]
        public async Task LogInStaysDisabledUntilBothFieldsAreFilled()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.Shows<LoginViewModel>();

            app.Touch("set UsernameTextField.Text " + TestApp.Jane);
            // With only the username filled, LogIn is disabled. A one-character password enables
            // it, and the server's wrong-password answer proves the command ran.
            Assert.Equal("LogIn is disabled", app.TouchOnce("do LogIn"));

            app.Touch("set PasswordTextField.Text x", "do LogIn");
            Assert.Equal("Your email or password is incorrect.", app.Alert().Message);
        }

        [Fact]
        public async Task LogOutFromTheMenuAsksThenDeletesTheTokensAndOpensLogin()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.LogIn();
            app.Touch("tap hamburger_menu_icon", "do LogOut");

            Assert.Equal("Are you sure you want to log out?", app.Alert().Message);
            app.Tap("Log out");

            app.Shows<LoginViewModel>();
            // Secure returns null for a missing key, so both entries have been deleted.
            Assert.Null(Secure(app, "Storage.AuthenticationToken"));
            Assert.Null(Secure(app, "Storage.IsUserLoggedInKey"));
        }

        [Fact]
        public async Task WelcomeOffersSignInCodeAndRegistration()
        {
            await using var app = await TestApp.StartAsync();
            app.Shows<WelcomeViewModel>();

            app.Touch("do SignInCommand");
            // Login opened from Welcome allows Back, which returns to Welcome.
            Assert.True(app.Shows<LoginViewModel>().AllowBack);
            app.Phone.Back();
            app.Shows<WelcomeViewModel>();
            app.Touch("do EnterCodeCommand");
            app.Shows<EnterCodeViewModel>();
            app.Phone.Back();
            app.Shows<WelcomeViewModel>();
            app.Touch("do RegisterCommand");
            app.Shows<RegistrationViewModel>();
        }

        [Fact]
        public async Task RegisteringAKnownEmailSendsTheLinkAndThanks()
        {
            await using var app = await TestApp.StartAsync();
            Register(app, NewCustomer);

            var thanks = app.Shows<ThanksForRegisteringViewModel>();
            Assert.NotNull(thanks);
            // The link is an unexpired registration token for the address.
            Assert.Contains(app.Api.Store.Data["registrationTokens"].AsArray(), t => (string)t["email"] == NewCustomer && !(bool)t["expired"]);
        }

        [Fact]
        public async Task RegisteringAnUnknownEmailShowsUnrecognisedEmailAndItsContactUsPage()
        {
            await using var app = await TestApp.StartAsync();
            Register(app, "nobody@example.com");

            app.Shows<UnrecognisedEmailViewModel>();
            app.Touch("do ContactUsLinkCommand");

            Assert.EndsWith("contact-us", app.Shows<AuthenticatedWebViewModel>().UrlString);
        }

        [Fact]
        public async Task AnUnmatchedEmailAsksForTheAccountDetailsThenRegisters()
        {
            await using var app = await TestApp.StartAsync();
            var registration = Register(app, "sam.unlinked@example.com");
            // HasUnmatchedEmail is set once the server answers. RegistrationCommand then stays
            // disabled until the account details are filled in.
            app.Phone.WaitFor(() => registration.HasUnmatchedEmail);
            Assert.Equal("RegistrationCommand is disabled", app.TouchOnce("do RegistrationCommand"));

            app.Touch("set FirstNameTextField.Text Nia", "set LastNameTextField.Text Newman", "set AccountNumberTextField.Text 1000002", "do RegistrationCommand");

            app.Shows<ThanksForRegisteringViewModel>();
            // The registered e-mail ends up on the customer whose customerNumber is 500002.
            Assert.Equal("sam.unlinked@example.com", (string)app.Api.Store.Customers.Single(c => (long)c["customerNumber"] == 500002)["email"]);
        }

        [Fact]
        public async Task VerifyIsEnabledOnlyForAnEmailAddress()
        {
            await using var app = await TestApp.StartAsync();
            app.Shows<WelcomeViewModel>();
            app.Touch("do RegisterCommand");
            app.Shows<RegistrationViewModel>();

            // Each pair is typed text and whether registerButton should be enabled; empty text
            // leaves it disabled.
            foreach (var (text, valid) in new[] { ("jane@example", false), ("jane doe@example.com", false), ("jane@example.co.nz", true), ("jane@example.email", true), ("", false) })
            {
                app.Touch("set EmailTextField.Text " + text);
                Assert.Equal(valid, app.Phone.Showing.FindViewById<Android.Widget.Button>(CustomerMobile.Droid.Resource.Id.registerButton).Enabled);
            }
        }

        [Fact]
        public async Task AnActiveCodeOpensEnterPasswordAndSettingItLogsInToTheDashboard()
        {
            await using var app = await TestApp.StartAsync();
            EnterCode(app, "NEW123");

            app.Shows<EnterPasswordViewModel>();
            app.Touch("set PasswordTextField.Text NewPassword7", "do ResetPasswordCommand");

            // Setting the password logs in. The test waits for the DashboardView activity and
            // checks that the new password was saved on the server.
            app.Phone.WaitFor(() => app.Phone.Activities.OfType<DashboardView>().Any());
            Assert.Equal("NewPassword7", (string)Customer(app, NewCustomer)["password"]);
        }

        [Fact]
        public async Task AnExpiredCodeOpensExpiredCodeWhereANewCodeCanBeSent()
        {
            await using var app = await TestApp.StartAsync();
            EnterCode(app, "OLD999");

            app.Shows<ExpiredCodeViewModel>();
            app.Touch("do ResendCodeCommand");

            app.Shows<ThanksForRegisteringViewModel>();
            // The count includes the codes already seeded for NewCustomer plus the one just sent.
            Assert.Equal(3, app.Api.Store.Data["registrationCodes"].AsArray().Count(c => (string)c["email"] == NewCustomer));
        }

        [Fact]
        public async Task SubmitNeedsSixCharactersAndAnUnknownCodeIsTreatedAsExpired()
        {
            await using var app = await TestApp.StartAsync();
            app.Shows<WelcomeViewModel>();
            app.Touch("do EnterCodeCommand");
            app.Shows<EnterCodeViewModel>();

            app.Touch("set EnterCodeTextFieldText ABC12");
            // Look renders the screen as text. Five characters leave Submit disabled, and
            // IsEnteredCodeValid rejects a hyphen even at six characters.
            Assert.Contains("| Submit (disabled) |", app.Phone.Look());
            Assert.Equal("SubmitButtonCommand is disabled", app.TouchOnce("do SubmitButtonCommand"));
            Assert.False(EnterCodeViewModel.IsEnteredCodeValid("AB-123"));

            app.Touch("set EnterCodeTextFieldText ABC123", "do SubmitButtonCommand");
            // A code that matches no one opens ExpiredCode with an empty EmailAddress.
            Assert.Equal(string.Empty, app.Shows<ExpiredCodeViewModel>().EmailAddress);
        }

        [Fact]
        public async Task ThanksForRegisteringResendsTheEmail()
        {
            await using var app = await TestApp.StartAsync();
            Register(app, NewCustomer);
            app.Shows<ThanksForRegisteringViewModel>();

            app.Touch("do ResendEmailLinkCommand");

            Assert.Equal("We have sent you another email.", app.Alert().Message);
            app.Tap("OK");
            // After one resend the Resend option is gone, and two unexpired tokens exist for the
            // address.
            Assert.DoesNotContain("Resend", app.Phone.Look());
            Assert.Equal(2, app.Api.Store.Data["registrationTokens"].AsArray().Count(t => (string)t["email"] == NewCustomer && !(bool)t["expired"]));
        }

        [Fact]
        public async Task ForgotPasswordOpensItsWebPage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.Shows<LoginViewModel>();

            app.Touch("do OpenForgotPasswordLink");

            Assert.EndsWith("forgot-password", app.Shows<AuthenticatedWebViewModel>().UrlString);
        }

        [Fact]
        public async Task ForgotPasswordPageEmailsAKnownAddressALinkThatOpensEnterPassword()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            app.Shows<LoginViewModel>();
            app.Touch("do OpenForgotPasswordLink");
            var page = app.Phone.WaitFor(() => app.Phone.Showing?.FindViewById<Android.Webkit.WebView>(CustomerMobile.Droid.Resource.Id.webview));
            // The sent e-mail is read from console output. Out is swapped for a StringWriter and
            // restored in finally, even when a wait fails.
            var console = Console.Out;
            var outbox = new StringWriter();
            Console.SetOut(outbox);
            try
            {
                // Every address gets the same answer; only a known one gets the e-mail.
                app.Touch("submit email=nobody@example.com");
                app.Phone.WaitFor(() => page.Html?.Contains("we have sent it an e-mail"));
                app.Touch("back", "submit email=" + TestApp.Jane);
                app.Phone.WaitFor(() => outbox.ToString().Contains("email to "));
            }
            finally { Console.SetOut(console); }
            // Exactly one e-mail line shows the unknown address got none.
            var sent = Assert.Single(outbox.ToString().Split('\n'), l => l.StartsWith("email to "));
            Assert.StartsWith($"email to {TestApp.Jane}: Reset your password: https://www.pelbedor.example/signup?uid=", sent);

            // The link is the text after the last ": ", and it is opened inside the app.
            app.Touch("open " + sent.Substring(sent.LastIndexOf(": ") + 2).Trim());
            app.Shows<EnterPasswordViewModel>();
            app.Touch("set PasswordTextField.Text NewPassword7", "do ResetPasswordCommand");
            app.Phone.WaitFor(() => app.Phone.Activities.OfType<DashboardView>().Any());
            Assert.Equal("NewPassword7", (string)Customer(app, TestApp.Jane)["password"]);
        }

        [Fact]
        public async Task MaintenanceWithAStoreLinkOffersUpdateWhichOpensTheStore()
        {
            const string store = "https://play.google.com/store/apps/details?id=com.pelbedor.mobile";
            // The maintenance flags are set before the app starts, so the first login meets them.
            await using var app = await TestApp.StartAsync(api =>
            {
                api.Data["maintenance"]["offline"] = true;
                api.Data["maintenance"]["storeLink"] = true;
                api.Data["maintenance"]["androidPlayStorelURL"] = store;
            }, registered: true);
            app.Shows<LoginViewModel>();

            app.Touch("set UsernameTextField.Text " + TestApp.Jane, "set PasswordTextField.Text " + TestApp.JanePassword, "do LogIn");

            // The alert's positive button reads OK; Update is a separate button, and it opens the
            // store URL.
            Assert.Equal("OK", app.Alert().GetButtonText((int)DialogButtonType.Positive));
            app.Tap("Update");
            Assert.Equal(store, app.Phone.WaitFor(() => app.Phone.OtherAppIntents.LastOrDefault())?.Data?.ToString());
        }

        [Fact]
        public async Task MaintenanceAtLogInShowsTheServersTitleAndMessage()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            // Maintenance is turned on after start but before login, and the alert appears at
            // login.
            app.Api.Store.Data["maintenance"]["offline"] = true;
            app.Shows<LoginViewModel>();

            app.Touch("set UsernameTextField.Text " + TestApp.Jane, "set PasswordTextField.Text " + TestApp.JanePassword, "do LogIn");

            var alert = app.Alert();
            Assert.Equal(("We'll be back soon", "Our systems are down for planned maintenance. Please try again later."), (alert.Title, alert.Message));
        }

        static RegistrationViewModel Register(TestApp app, string email)
        {
            app.Shows<WelcomeViewModel>();
            app.Touch("do RegisterCommand");
            // The view model is returned so callers can wait on HasUnmatchedEmail.
            var registration = app.Shows<RegistrationViewModel>();
            app.Touch("set EmailTextField.Text " + email, "do RegistrationCommand");
            return registration;
        }

        static void EnterCode(TestApp app, string code)
        {
            app.Shows<WelcomeViewModel>();
            app.Touch("do EnterCodeCommand");
            app.Shows<EnterCodeViewModel>();
            app.Touch("set EnterCodeTextFieldText " + code, "do SubmitButtonCommand");
        }

        /// <summary>
        /// Reads the raw shared-preferences entry behind secure storage and returns null when the
        /// key is missing.
        /// </summary>
        static string Secure(TestApp app, string key) =>
            Android.App.Application.Context.GetSharedPreferences("CustomerMobile.SecureStorage", Android.Content.FileCreationMode.Private).GetString(key, null);
    }
}
