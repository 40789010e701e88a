// Stand-in for Android.App.Fragment, FragmentManager and FragmentTransaction (Mono.Android; the platform fragments that
// Google Maps' MapFragment builds on). Fragments added by a transaction are kept by tag.
using System.Collections.Generic;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public string Tag { get; internal set; }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Dictionary<string, Fragment> _byTag = new Dictionary<string, Fragment>();

        internal FragmentManager() { }

        public Fragment FindFragmentByTag(string tag) => tag != null && _byTag.TryGetValue(tag, out var f) ? f : null;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(Fragment fragment, string tag)
        {
            fragment.Tag = tag;
            if (tag != null) _byTag[tag] = fragment;
        }

    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { _manager.Add(fragment, tag); return this; }
        public int Commit() => 0;
    }
}
