// Stand-in for Android.App notifications (Mono.Android): NotificationChannel, NotificationManager (keeps channels and
// posted notifications), Notification, PendingIntent and their enums.
using System;
using System.Collections.Generic;
using Android.Content;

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
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        internal string Id { get; }
        public string Description { get; set; }
        public NotificationVisibility LockscreenVisibility { get; set; }
        public void EnableVibration(bool vibration) { }
    }

    public class Notification : Java.Lang.Object
    {
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

        public static NotificationManager FromContext(Context context)
            => (NotificationManager)context.GetSystemService(Context.NotificationService);

        public void CreateNotificationChannel(NotificationChannel channel) { lock (_channels) _channels[channel.Id] = channel; }
        public void Notify(int id, Notification notification) { lock (_posted) _posted[id] = notification; }
        public bool AreNotificationsEnabled() => true;
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent() { }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }
}
