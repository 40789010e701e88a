// Stand-in for Android.App.Fragment, FragmentManager and FragmentTransaction (Mono.Android; the platform fragments that
// Google Maps' MapFragment builds on). Fragments added by a transaction are kept by tag; once committed, each makes its
// view (OnCreateView) in its container of the activity, on the main thread after what is running, as Android does.
using System.Collections.Generic;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object
    {
        public string Tag { get; internal set; }
        public View View { get; internal set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Dictionary<string, Fragment> _byTag = new Dictionary<string, Fragment>();
        readonly Activity _activity;

        internal FragmentManager(Activity activity) { _activity = activity; }

        public Fragment FindFragmentByTag(string tag) => tag != null && _byTag.TryGetValue(tag, out var f) ? f : null;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            fragment.Tag = tag;
            if (tag != null) _byTag[tag] = fragment;
            ActivityThread.Post(() =>
            {
                var container = _activity.FindViewById<ViewGroup>(containerViewId);
                fragment.View = fragment.OnCreateView(_activity.LayoutInflater, container, null);
                if (fragment.View != null) container?.AddView(fragment.View);
            });
        }

    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<(int, Fragment, string)> _added = new List<(int, Fragment, string)>();

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { _added.Add((containerViewId, fragment, tag)); return this; }

        public int Commit()
        {
            foreach (var (container, fragment, tag) in _added) _manager.Add(container, fragment, tag);
            return 0;
        }
    }
}
