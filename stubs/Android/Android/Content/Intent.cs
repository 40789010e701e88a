// Stand-in for Android.Content.Intent and ActivityFlags (Mono.Android): keeps action, data, type, categories, flags,
// component and extras.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Content.PM;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        NoAnimation = 0x00010000,
        LaunchedFromHistory = 0x00100000,
        ReorderToFront = 0x00020000,
        ClearTask = 0x00008000,
    }

    public class Intent : Java.Lang.Object, Android.OS.IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public ICollection<string> Categories => _categories;
        /// <summary>
        /// Extras hands out the intent's own bundle, so changes to it reach the intent; Android's
        /// getExtras returns a copy.
        /// </summary>
        public Bundle Extras { get; private set; }

        Bundle ExtrasForWrite => Extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// A category added twice is kept twice here; Android keeps categories in a set.
        /// </summary>
        public Intent AddCategory(string category) { _categories.Add(category); return this; }

        public Intent PutExtra(string name, string value) { ExtrasForWrite.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { ExtrasForWrite.PutInt(name, value); return this; }
        public Intent PutExtra(string name, Android.OS.IParcelable value) { ExtrasForWrite.PutParcelable(name, value); return this; }

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name);
        public int GetIntExtra(string name, int defaultValue) => Extras != null ? Extras.GetInt(name, defaultValue) : defaultValue;

        /// <summary>
        /// Any intent with a component or an action resolves here, an action alone giving
        /// ComponentName("android", action); Android returns null when no activity matches.
        /// </summary>
        public ComponentName ResolveActivity(PackageManager pm) => Component ?? (Action != null ? new ComponentName("android", Action) : null);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public override string ToString()
            => $"Intent {{ act={Action} dat={Data} typ={Type} flg={Flags} cmp={Component?.ClassName} }}";
    }
}
