// The app's start, as the phone starts it: the launcher runs Setup and the Core App, then AppViewModel decides.
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using Xunit;

namespace CustomerMobile.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task FirstRunOpensWelcome()
        {
            await using var app = await TestApp.StartAsync();

            app.Shows<WelcomeViewModel>();
            // Screen keeps everything the phone wrote, so the run must pass through AppView before
            // Welcome appears.
            Assert.Contains("screen: AppView (AppViewModel)", app.Screen.ToString());
            Assert.Contains("screen: WelcomeView (WelcomeViewModel)", app.Screen.ToString());
        }
    }
}
