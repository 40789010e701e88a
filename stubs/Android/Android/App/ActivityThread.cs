// Stand-in for android.app.ActivityThread, Android's internal class that starts activities, shows dialogs and toasts
// for an app. Here it is the plumbing between the Android stand-in and whoever plays the system (the console runner in
// stubs/Device, or a test): they assign the handlers and read the recorded state. Not a public Android API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public static class ActivityThread
    {
        static string _dataDirectory;

        /// <summary>Every Context.StartActivity (and StartActivityForResult, while no handler of its own is set) goes here; with no
        /// handler the request is recorded in StartedIntents.</summary>
        public static Action<Context, Intent, Bundle> StartActivity { get; set; }

        /// <summary>Every Activity.StartActivityForResult goes here (the activity, the intent, the request code); with no
        /// handler it is started as by StartActivity. DeliverResult gives the activity its result.</summary>
        public static Action<Activity, Intent, int> StartActivityForResult { get; set; }

        /// <summary>Gives an activity the result of what it started for a result (Activity.OnActivityResult).</summary>
        public static void DeliverResult(Activity activity, int requestCode, Result resultCode, Intent data)
            => activity.PerformActivityResult(requestCode, resultCode, data);

        /// <summary>Called by Activity.Finish (after IsFinishing is set).</summary>
        public static Action<Activity> FinishActivity { get; set; }

        /// <summary>Called by every Dialog / AlertDialog / DialogFragment Show.</summary>
        public static Action<Dialog> ShowDialog { get; set; }

        /// <summary>Called by every Dialog / AlertDialog / DialogFragment Dismiss.</summary>
        public static Action<Dialog> DismissDialog { get; set; }

        /// <summary>Called by Toast.Show with the toast's text.</summary>
        public static Action<string> ShowToast { get; set; }

        /// <summary>Called by NotificationManager.Notify with the notification posted.</summary>
        public static Action<Notification> ShowNotification { get; set; }

        /// <summary>Called by a WebView with each address that it starts loading.</summary>
        public static Action<string> LoadPage { get; set; }

        /// <summary>Runs work on the main thread after what it is doing (Android's Looper); with no handler set it runs at once.</summary>
        public static Action<Action> PostToMainThread { get; set; }

        internal static void Post(Action work)
        {
            // With no handler the work runs at once on the calling thread, whereas Android's
            // Looper would queue it for the main thread.
            if (PostToMainThread != null) PostToMainThread(work);
            else work();
        }

        /// <summary>The intents started while no StartActivity handler was set.</summary>
        public static List<Intent> StartedIntents { get; } = new List<Intent>();

        /// <summary>The app's assembly: its Resource class and embedded res/ files answer resource look-ups.</summary>
        public static Assembly AppAssembly { get; set; }

        /// <summary>Where files and shared preferences persist: CUSTOMERMOBILE_DATA, else ~/.customermobile.</summary>
        public static string DataDirectory
        {
            get
            {
                if (!string.IsNullOrEmpty(_dataDirectory)) return _dataDirectory;
                var folder = System.Environment.GetEnvironmentVariable("CUSTOMERMOBILE_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".customermobile");
                return folder;
            }
            set => _dataDirectory = value;
        }

        /// <summary>What ConnectivityManager / NetworkInfo report; the device is online by default.</summary>
        public static bool NetworkConnected { get; set; } = true;

        /// <summary>What NotificationManager.AreNotificationsEnabled reports: the user's choice in the phone's settings for the app (on by default).</summary>
        public static bool NotificationsEnabled { get; set; } = true;

        internal static void OnStartActivity(Context context, Intent intent, Bundle options)
        {
            var handler = StartActivity;
            if (handler != null) handler(context, intent, options);
            else lock (StartedIntents) StartedIntents.Add(intent);
        }

        internal static string DataPath(string folder)
        {
            var path = Path.Combine(DataDirectory, folder);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
