// Stand-in for AndroidX.Core (Xamarin.AndroidX.Core), AndroidX.ConstraintLayout and AndroidX.DrawerLayout
// (Xamarin.AndroidX.ConstraintLayout / DrawerLayout), as far as the Droid calls them.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    public static class NotificationCompat
    {
        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string cs) => this;
        }

        public class Action : Java.Lang.Object
        {
            public Action(int icon, Java.Lang.ICharSequence title, PendingIntent intent) { }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId) { }

            public Builder SetSmallIcon(int icon) => this;
            public Builder SetLargeIcon(Bitmap icon) => this;
            public Builder SetContentTitle(string title) { _notification.Extras.PutString(Notification.ExtraTitle, title); return this; }
            public Builder SetContentText(string text) { _notification.Extras.PutString(Notification.ExtraText, text); return this; }
            public Builder SetAutoCancel(bool autoCancel) { _notification.Flags = autoCancel ? _notification.Flags | NotificationFlags.AutoCancel : _notification.Flags & ~NotificationFlags.AutoCancel; return this; }
            public Builder SetStyle(Style style) => this;
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetDefaults(int defaults) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetColor(int argb) => this;
            public Builder AddAction(Action action) => this;
            /// <summary>
            /// Gives back the same Notification on every call, holding only the title, text,
            /// auto-cancel and content intent; the AndroidX builder makes a new one each time and
            /// applies every setting.
            /// </summary>
            public Notification Build() => _notification;
        }
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        readonly NotificationManager _manager;

        NotificationManagerCompat(NotificationManager manager) { _manager = manager; }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(NotificationManager.FromContext(context));

        public bool AreNotificationsEnabled() => _manager.AreNotificationsEnabled();
    }
}

namespace AndroidX.Core.Content
{
    public class FileProvider : Java.Lang.Object
    {
        // The files it has given URIs for, so that the content resolver opens the file behind such a URI (as the provider does).
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> Files = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // The path is always files/ plus the file name, with no reading of the provider's path
            // configuration as AndroidX does, so two files of one name in different folders get
            // one URI.
            var uri = Android.Net.Uri.Parse("content://" + authority + "/files/" + file.Name);
            Files[uri.ToString()] = file.AbsolutePath;
            return uri;
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme);
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id, theme);
    }
}

namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = (int)Android.Views.GravityFlags.Start;
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public int Orientation { get; set; }
        }
    }

    public class ConstraintSet : Java.Lang.Object
    {
        public const int ConstraintSetTop = 3;
        public const int ConstraintSetBottom = 4;
        public const int ConstraintSetStart = 6;
        public const int ConstraintSetEnd = 7;

        /// <summary>
        /// Clone, Connect and ApplyTo do nothing here, so constraints set in code never move a
        /// view; in ConstraintLayout, ApplyTo sets them on the layout's children.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout) { }
        public void Connect(int startID, int startSide, int endID, int endSide) { }
        public void ApplyTo(ConstraintLayout constraintLayout) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();
        bool _open;

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);
        /// <summary>
        /// The drawerGravity argument is ignored: one open flag serves every drawer.
        /// </summary>
        public bool IsDrawerOpen(int drawerGravity) => _open;

        // The drawer (the child that the layout gives a start or end gravity) is off the screen while closed.
        internal override bool HidesChild(System.Xml.Linq.XElement element)
            => !_open && ((string)element.Attribute(System.Xml.Linq.XName.Get("layout_gravity", "http://schemas.android.com/apk/res/android")))?.Contains("start") == true;

        /// <summary>Opens the drawer at once and tells the listeners.</summary>
        public void OpenDrawer(int gravity)
        {
            if (_open) return;
            _open = true;
            // Only OnDrawerOpened is called; AndroidX also reports slides and state changes on the
            // way.
            foreach (var listener in _listeners.ToArray()) listener.OnDrawerOpened(this);
        }

        public void CloseDrawers()
        {
            if (!_open) return;
            _open = false;
            foreach (var listener in _listeners.ToArray()) listener.OnDrawerClosed(this);
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public class SimpleDrawerListener : Java.Lang.Object, IDrawerListener
        {
            public virtual void OnDrawerClosed(View drawerView) { }
            public virtual void OnDrawerOpened(View drawerView) { }
            public virtual void OnDrawerSlide(View drawerView, float slideOffset) { }
            public virtual void OnDrawerStateChanged(int newState) { }
        }
    }
}
