// Each view model that the Core navigates to (Navigate<X> / Navigate<X, TParameter> in 001's sources) has the activity that
// the presenter shows it with: XViewModel is shown by an activity named XView in the Droid; and the views show and run
// their view models through their bindings.
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Android.App;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Droid;
using CustomerMobile.Droid.Views.Dashboard.CardViews;
using MvvmCross.ViewModels;
using Xunit;

namespace CustomerMobile.Tests
{
    public class ViewsTests
    {
        [Fact]
        public void EveryViewModelNavigatedToHasItsActivity()
        {
            var viewModelTypes = typeof(CustomerMobile.Core.App).Assembly.GetTypes()
                .Where(t => typeof(IMvxViewModel).IsAssignableFrom(t)).ToList();
            var activityTypes = typeof(CustomerMobile.Droid.Setup).Assembly.GetTypes()
                .Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract).ToList();

            // E.g. Navigate<LoginViewModel> and Navigate<Dashboard.DashboardViewModel, int> give
            // LoginViewModel and Dashboard.DashboardViewModel.
            var navigatedTo = Directory.EnumerateFiles(Path.Combine(RepoRoot(), "CustomerMobile.Core"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), @"Navigate<\s*([\w.]*ViewModel)\s*[,>]").Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            // An empty list would let the test pass without checking anything.
            Assert.NotEmpty(navigatedTo);

            // Misses are collected and asserted once, so one run lists every view model lacking
            // its activity.
            var withoutView = new List<string>();
            foreach (var name in navigatedTo)
            {
                // The leading dots match whole name parts: Dashboard.DashboardViewModel matches
                // its namespace path, but LoginViewModel never matches XLoginViewModel.
                var viewModels = viewModelTypes.Where(t => ("." + t.FullName).EndsWith("." + name)).ToList();
                Assert.True(viewModels.Count > 0, $"Navigate<{name}>: the Core has no such view model");
                foreach (var viewModel in viewModels)
                {
                    // LoginViewModel gives LoginView; only simple names are compared, namespaces
                    // are ignored.
                    var viewName = viewModel.Name.Substring(0, viewModel.Name.Length - "Model".Length);
                    if (!activityTypes.Any(t => t.Name == viewName))
                        withoutView.Add($"{viewModel.FullName}: no activity {viewName}");
                }
            }
            Assert.Empty(withoutView);
        }

        [Fact]
        public async Task ViewsShowAndRunTheirViewModelsThroughTheirBindings()
        {
            // Registered, so the app opens on Login instead of Welcome.
            await using var app = await TestApp.StartAsync(registered: true);
            var login = app.Shows<LoginViewModel>();
            var button = app.Phone.Showing.FindViewById<Button>(Resource.Id.loginButton);
            Assert.Equal((login.LoginButtonText, false), (button.Text, button.Enabled));
            // TouchOnce gives the reason at once, where Touch would retry for 20 seconds and then
            // throw.
            Assert.Equal("LogIn is disabled", app.TouchOnce("do LogIn"));
            app.Touch("set UsernameTextField.Text " + TestApp.Jane);
            Assert.Equal(TestApp.Jane, login.UsernameTextField.Text);

            // A card of the dashboard (a fragment) shows its view model's value, and a success screen's back goes where its
            // close button goes (out of the flow, back to the dashboard).
            var dashboard = app.LogIn();
            // The card is a fragment whose View exists only once it is created, so this waits for
            // it.
            var card = app.Phone.WaitFor(() => ((FragmentActivity)app.Phone.Showing).SupportFragmentManager.Fragments.OfType<BalanceSummaryCardView>().SingleOrDefault()?.View);
            Assert.Equal(dashboard.RaisableScrollViewItems.OfType<BalanceSummaryCardViewModel>().Single().CurrentBalance, card.FindViewById<TextView>(Resource.Id.amountTextView).Text);
            app.Touch("tap hamburger_menu_icon", "do Action Feedback", "do Star4Clicked", "set FeedbackText Paying is quick now.", "do Submit");
            app.Shows<SuccessMessageViewModel>();
            app.Phone.Back();
            // Back must return to the same dashboard instance, not a new one.
            Assert.Same(dashboard, app.Shows<DashboardViewModel>());
        }

        // The repo: above the test's output folder, or else above this source file (for an output folder outside the repo).
        static string RepoRoot([CallerFilePath] string sourceFile = null)
        {
            // Output folder first, then this source file's folder, each walked up toward the root.
            foreach (var start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(sourceFile) })
            {
                for (var directory = new DirectoryInfo(start); directory != null; directory = directory.Parent)
                    if (Directory.Exists(Path.Combine(directory.FullName, "CustomerMobile.Core")))
                        return directory.FullName;
            }
            throw new DirectoryNotFoundException("CustomerMobile.Core");
        }
    }
}
