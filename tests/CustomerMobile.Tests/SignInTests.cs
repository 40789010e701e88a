// J02 log in, J03 log out, J04 the Welcome screen, J05-J10 registration and passwords, J50 maintenance mode.
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using Xunit;

namespace CustomerMobile.Tests
{
    public class SignInTests
    {
        [Fact]
        public async Task LogInOpensDashboard()
        {
            await using var app = await TestApp.StartAsync(registered: true);

            var dashboard = app.LogIn();

            Assert.NotNull(dashboard);
            Assert.Contains("screen: DashboardView (DashboardViewModel)", app.Screen.ToString());
        }

        [Fact]
        public async Task WrongPasswordShowsAlertAndStaysOnLogin()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var login = app.Shows<LoginViewModel>();

            app.OnPhone(() =>
            {
                login.UsernameTextField.Text = TestApp.Jane;
                login.PasswordTextField.Text = "not-the-password";
                login.LogIn.Execute();
            });

            Assert.Equal("Your email or password is incorrect.", app.Alert().Message);
            Assert.Same(login, app.Shows<LoginViewModel>());
        }

        [Fact]
        public async Task LogInStaysDisabledUntilBothFieldsAreFilled()
        {
            await using var app = await TestApp.StartAsync(registered: true);
            var login = app.Shows<LoginViewModel>();

            app.OnPhone(() => login.UsernameTextField.Text = TestApp.Jane);
            Assert.False(login.IsLoginEnabled);

            app.OnPhone(() => login.PasswordTextField.Text = "x");
            Assert.True(login.IsLoginEnabled);
        }
    }
}
