// Stand-in for Android.App notifications (Mono.Android): NotificationChannel, NotificationManager (keeps channels and
// posted notifications, which the phone shows), Notification, PendingIntent (Send starts its activity) and their enums.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public enum NotificationImportance
    {
        High = 4,
    }

    public enum NotificationVisibility
    {
        Public = 1,
    }

    [Flags]
    public enum NotificationDefaults
    {
        All = -1,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        Mutable = 0x02000000,
        UpdateCurrent = 0x08000000,
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// This stub drops name and importance, which Android's NotificationChannel keeps.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        internal string Id { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public void EnableVibration(bool vibration) { }
    }

    public class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";

        public PendingIntent ContentIntent { get; set; }
        public Bundle Extras { get; set; } = new Bundle();
        public NotificationFlags Flags { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        // The notification shade is the phone's, one for every context of the app; the newest last.
        static readonly List<(int Id, Notification Notification)> _posted = new List<(int, Notification)>();

        public static NotificationManager FromContext(Context context)
            => (NotificationManager)context.GetSystemService(Context.NotificationService);

        public void CreateNotificationChannel(NotificationChannel channel) { lock (_channels) _channels[channel.Id] = channel; }
        public void Notify(int id, Notification notification)
        {
            lock (_posted) { _posted.RemoveAll(p => p.Id == id); _posted.Add((id, notification)); }
            ActivityThread.ShowNotification?.Invoke(notification);
        }

        public void Cancel(int id) { lock (_posted) _posted.RemoveAll(p => p.Id == id); }
        public bool AreNotificationsEnabled() => ActivityThread.NotificationsEnabled;

        public Android.Service.Notification.StatusBarNotification[] GetActiveNotifications()
        {
            lock (_posted) return _posted.Select(p => new Android.Service.Notification.StatusBarNotification(p.Id, p.Notification)).ToArray();
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        Context _context;
        Intent _intent;

        PendingIntent() { }

        /// <summary>
        /// Request code and flags are ignored here; Android uses them to match and update an
        /// existing PendingIntent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent { _context = context, _intent = intent };

        /// <summary>Does what it stands for: here, starts its activity (as when the user taps the notification).</summary>
        public void Send() => _context.StartActivity(_intent);
    }
}

namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        public StatusBarNotification(int id, Android.App.Notification notification) { Id = id; Notification = notification; }
        public int Id { get; }
        public Android.App.Notification Notification { get; }
    }
}
