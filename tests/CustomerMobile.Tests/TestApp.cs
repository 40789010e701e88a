// Test helper: one run of the app as stubs/Device starts it (the Droid's launcher, Setup and the Core App on the phone
// stand-in), against stubs/CustomerApi on 127.0.0.1 (a free port, set as the app's BaseApiUrl) with a fresh copy of
// its data, and a fresh phone data folder.
using Android.App;
using Android.Content;
using CustomerApi;
using Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomerMobile.Tests
{
    /// <summary>
    /// One app run; disposing it stops the phone and the API and deletes its data folder.
    /// </summary>
    public sealed class TestApp : IAsyncDisposable
    {
        public const string Jane = "jane.doe@example.com";
        public const string JanePassword = "Password1";

        TestApp(string dataDirectory)
        {
            DataDirectory = dataDirectory;
        }

        public ApiServer Api { get; private set; }
        public Phone Phone { get; private set; }
        public string DataDirectory { get; }
        public StringWriter Screen { get; } = new StringWriter();

        /// <summary>Starts the API; seed may change its data first. Then starts the app unless launch is false.</summary>
        public static async Task<TestApp> StartAsync(Action<Store> seed = null, bool launch = true, bool registered = false)
        {
            // A fresh folder per run, kept across Restart, so no stored state carries between
            // tests.
            var app = new TestApp(Directory.CreateTempSubdirectory("customermobile-").FullName);
            // The app finds the API through its BaseApiUrl setting; a free port lets test runs go side by side.
            var url = $"http://127.0.0.1:{FreePort()}/";
            // This sets a process-wide instance; test parallelization is off for the whole
            // assembly.
            selvavan.ci.SelvaVanConfiguration.Instance.Data["BaseApiUrl"] = url;
            app.Api = await ApiServer.StartAsync(new[] { "--urls", url });
            seed?.Invoke(app.Api.Store);
            // Written before Launch so the app starts as if the user had already registered.
            if (registered) File.WriteAllText(Path.Combine(app.DataDirectory, "preferences.json"), "{\"Storage.HasUserRegisteredKey\":\"true\"}");
            if (launch) app.Launch();
            return app;
        }

        static int FreePort()
        {
            // Port 0 lets the OS pick an unused port; the listener stops at once so the API can
            // bind it.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Opens the app on the phone, as tapping its icon does (again after Restart).</summary>
        public void Launch()
        {
            // Each launch makes a new Phone on the same Screen and DataDirectory, so the
            // transcript and stored data survive Restart.
            Phone = new Phone(typeof(CustomerMobile.Droid.Setup).Assembly, Screen, DataDirectory);
            Phone.Launch();
        }

        /// <summary>The app is closed and opened again; what it stored on the phone stays.</summary>
        public void Restart()
        {
            Phone.Stop();
            Launch();
        }

        /// <summary>Waits until the screen on top shows a view model of type T and gives it.</summary>
        public T Shows<T>() where T : class => Phone.WaitFor(() => ViewModelOf(Phone.Showing) as T);

        /// <summary>
        /// Read by reflection, as Activity has no ViewModel property; null when nothing is showing
        /// or the activity has none.
        /// </summary>
        public static object ViewModelOf(Activity activity) => activity?.GetType().GetProperty("ViewModel")?.GetValue(activity);

        /// <summary>Logs in on the Login screen as the user would (typing, then the button) and waits for the Dashboard;
        /// on a first login the tutorial opens over it, and the user skips it.</summary>
        public CustomerMobile.Core.ViewModels.Dashboard.DashboardViewModel LogIn(string email = Jane, string password = JanePassword)
        {
            Shows<CustomerMobile.Core.ViewModels.LoginViewModel>();
            Touch($"set UsernameTextField.Text {email}", $"set PasswordTextField.Text {password}", "do LogIn");
            Shows<CustomerMobile.Core.ViewModels.TutorialViewModel>();
            Touch("do SkipTutorialButtonCommand");
            return Shows<CustomerMobile.Core.ViewModels.Dashboard.DashboardViewModel>();
        }

        /// <summary>Touches the screen as a runner line does (see Phone.Touch), each once what it names is on the screen.</summary>
        public void Touch(params string[] lines)
        {
            foreach (var line in lines)
            {
                // Each line gets its own 20-second window, retried every 50 ms while what it names
                // is not yet on screen.
                var until = DateTime.UtcNow.AddSeconds(20);
                string problem;
                while ((problem = TouchOnce(line)) != null)
                {
                    if (DateTime.UtcNow > until) throw new InvalidOperationException($"{line}: {problem}\nThe phone showed:\n{Phone.Transcript}");
                    Thread.Sleep(50);
                }
                Phone.Drain();
            }
        }

        /// <summary>Touches the screen once, now, and gives why nothing was touched (null if it was).</summary>
        public string TouchOnce(string line)
        {
            string problem = null;
            OnPhone(() => problem = Phone.Touch(line));
            return problem;
        }

        /// <summary>Runs what a view does on the phone's main thread (a tap, typing) and waits until it has run.</summary>
        public void OnPhone(Action action)
        {
            var done = new TaskCompletionSource();
            Phone.Post(() => { try { action(); done.SetResult(); } catch (Exception e) { done.SetException(e); } });
            done.Task.Wait(TimeSpan.FromSeconds(20));
            // Rethrows the inner exception so the caller sees the action's own exception, not an
            // AggregateException.
            if (done.Task.IsFaulted) throw done.Task.Exception.InnerException;
        }

        /// <summary>Waits until an alert is open and gives the newest.</summary>
        public AlertDialog Alert() => Phone.WaitFor(() => Phone.Dialogs.OfType<AlertDialog>().LastOrDefault());

        /// <summary>Taps the button (or list item) with this text on the open dialog, as the user would.</summary>
        public void Tap(string text)
        {
            Phone.WaitFor(() => Phone.Dialogs.Any(d => d.IsShowing));
            Touch("tap " + text);
        }

        public async ValueTask DisposeAsync()
        {
            // Phone stays null when StartAsync ran with launch false and Launch was never called.
            Phone?.Stop();
            await Api.StopAsync();
            await Api.App.DisposeAsync();
            // Files may still be held open; a leftover temp folder must not fail the test.
            try { Directory.Delete(DataDirectory, true); } catch (IOException) { }
        }
    }
}
