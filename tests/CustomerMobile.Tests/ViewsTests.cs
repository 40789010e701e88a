// Each view model that the Core navigates to (Navigate<X> / Navigate<X, TParameter> in 001's sources) has the activity that
// the presenter shows it with: XViewModel is shown by an activity named XView in the Droid.
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Android.App;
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

            var navigatedTo = Directory.EnumerateFiles(Path.Combine(RepoRoot(), "001_CustomerMobileCore", "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), @"Navigate<\s*([\w.]*ViewModel)\s*[,>]").Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            Assert.NotEmpty(navigatedTo);

            var withoutView = new List<string>();
            foreach (var name in navigatedTo)
            {
                var viewModels = viewModelTypes.Where(t => ("." + t.FullName).EndsWith("." + name)).ToList();
                Assert.True(viewModels.Count > 0, $"Navigate<{name}>: the Core has no such view model");
                foreach (var viewModel in viewModels)
                {
                    var viewName = viewModel.Name.Substring(0, viewModel.Name.Length - "Model".Length);
                    if (!activityTypes.Any(t => t.Name == viewName))
                        withoutView.Add($"{viewModel.FullName}: no activity {viewName}");
                }
            }
            Assert.Empty(withoutView);
        }

        // The repo: above the test's output folder, or else above this source file (for an output folder outside the repo).
        static string RepoRoot([CallerFilePath] string sourceFile = null)
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Path.GetDirectoryName(sourceFile) })
            {
                for (var directory = new DirectoryInfo(start); directory != null; directory = directory.Parent)
                    if (Directory.Exists(Path.Combine(directory.FullName, "001_CustomerMobileCore")))
                        return directory.FullName;
            }
            throw new DirectoryNotFoundException("001_CustomerMobileCore");
        }
    }
}
