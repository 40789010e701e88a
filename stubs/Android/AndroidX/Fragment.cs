// Stand-in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): FragmentActivity, Fragment, DialogFragment,
// FragmentManager (keeps the fragments added by tag; FragmentFactory creates a fragment class by name). Fragments get
// the lifecycle Android gives them: created with their view placed in its container, started and resumed with their
// host, and the reverse when they go.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Core.App
{
    public class ComponentActivity : Activity
    {
        public ComponentActivity() { }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Core.App.ComponentActivity
    {
        FragmentManager _supportFragmentManager;

        public FragmentActivity() { }

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this, null);

        /// <summary>How far the fragments may go: the activity's own state, told to them as Android's FragmentActivity does.</summary>
        internal FragmentState FragmentHostState { get; private set; }

        void Dispatch(FragmentState state)
        {
            FragmentHostState = state;
            _supportFragmentManager?.Sync();
        }

        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); Dispatch(FragmentState.Created); }
        protected override void OnStart() { base.OnStart(); Dispatch(FragmentState.Started); }
        protected override void OnPostResume() { base.OnPostResume(); Dispatch(FragmentState.Resumed); }
        protected override void OnPause() { Dispatch(FragmentState.Started); base.OnPause(); }
        protected override void OnStop() { Dispatch(FragmentState.Created); base.OnStop(); }
        protected override void OnDestroy() { Dispatch(FragmentState.Initial); base.OnDestroy(); }
    }

    internal enum FragmentState { Initial, Created, Started, Resumed }

    public class Fragment : Java.Lang.Object
    {
        FragmentManager _childFragmentManager;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => ParentFragmentManager?.Host;
        /// <summary>
        /// Without an activity this gives the application context, where AndroidX's Fragment
        /// returns null for Context when the fragment is not attached.
        /// </summary>
        public Context Context => Activity ?? Application.Context;
        public Resources Resources => Context.Resources;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        internal int ContainerId { get; set; }
        internal FragmentState State { get; set; }
        public bool IsHidden { get; internal set; }
        public bool IsAdded => ParentFragmentManager != null;
        public FragmentManager ParentFragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(null, this);

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }

        // Moves the fragment one state at a time to the target, as Android's FragmentManager does; its children follow.
        internal void MoveTo(FragmentState target)
        {
            while (State < target)
            {
                switch (State)
                {
                    case FragmentState.Initial:
                        State = FragmentState.Created;
                        // The saved state is always null here, for OnCreate as for OnCreateView
                        // and OnViewCreated, so nothing is restored; Android passes the saved
                        // Bundle when it recreates a fragment.
                        OnCreate(null);
                        CreateView();
                        break;
                    case FragmentState.Created:
                        State = FragmentState.Started;
                        OnStart();
                        break;
                    case FragmentState.Started:
                        State = FragmentState.Resumed;
                        OnResume();
                        break;
                }
                _childFragmentManager?.Sync();
            }
            while (State > target)
            {
                switch (State)
                {
                    case FragmentState.Resumed:
                        State = FragmentState.Started;
                        OnPause();
                        break;
                    case FragmentState.Started:
                        State = FragmentState.Created;
                        OnStop();
                        break;
                    case FragmentState.Created:
                        State = FragmentState.Initial;
                        _childFragmentManager?.Sync();
                        DestroyView();
                        OnDestroy();
                        break;
                }
                _childFragmentManager?.Sync();
            }
        }

        internal virtual void CreateView()
        {
            var container = ParentFragmentManager.ContainerFor(ContainerId);
            View = OnCreateView(LayoutInflater.From(Context), container, null);
            if (View == null) return;
            if (IsHidden) View.Visibility = ViewStates.Gone;
            container?.AddView(View);
            OnViewCreated(View, null);
        }

        internal virtual void DestroyView()
        {
            OnDestroyView();
            (View?.Parent as ViewGroup)?.RemoveView(View);
            View = null;
        }

        public class SavedState : Java.Lang.Object
        {
        }
    }

    public class DialogFragment : Fragment
    {
        public const int StyleNormal = 0;

        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }
        public bool Cancelable { get; set; } = true;

        /// <summary>
        /// The style and theme are ignored in this stub; AndroidX's DialogFragment uses them when
        /// it creates the dialog.
        /// </summary>
        public void SetStyle(int style, int theme) { }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Context);

        public void Show(FragmentManager manager, string tag) => Show(manager.BeginTransaction(), tag);

        public int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            return transaction.Commit();
        }

        // The view goes into the dialog, which shows while the fragment is started; closing the dialog removes the fragment.
        internal override void CreateView()
        {
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.Dismissed += OnDialogDismissed;
            View = OnCreateView(LayoutInflater.From(Context), null, null);
            if (View == null) return;
            Dialog.SetContentView(View);
            OnViewCreated(View, null);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        internal override void DestroyView()
        {
            base.DestroyView();
            if (Dialog == null) return;
            Dialog.Dismissed -= OnDialogDismissed;
            Dialog.Dismiss();
        }

        void OnDialogDismissed(object sender, EventArgs e) => Dismiss();

        public virtual void Dismiss() => ParentFragmentManager?.BeginTransaction().Remove(this).Commit();
    }

    public class FragmentFactory : Java.Lang.Object
    {
        /// <summary>Creates the fragment class of that Java name (its Class's Name) through the app's class loader (the system
        /// class loader finds none of the app's classes).</summary>
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className)
        {
            // A name that is not found throws InvalidOperationException here, where AndroidX
            // throws Fragment.InstantiationException.
            var type = (classLoader == Java.Lang.ClassLoader.SystemClassLoader ? null : FindType(className))
                ?? throw new InvalidOperationException($"Unable to instantiate fragment {className}: make sure class name exists");
            return (Fragment)Activator.CreateInstance(type);
        }

        static Type FindType(string className)
        {
            var assemblies = new[] { ActivityThread.AppAssembly }.Concat(AppDomain.CurrentDomain.GetAssemblies()).Where(a => a != null).Distinct();
            foreach (var assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var match = types.FirstOrDefault(t => typeof(Fragment).IsAssignableFrom(t) && !t.IsAbstract
                    && Java.Lang.Class.FromType(t).Name == className);
                if (match != null) return match;
            }
            return null;
        }
    }

    // Keeps the fragments added (by container and tag). A commit applies to the list at once; the fragments then move to
    // the state of their host (the activity, or the parent fragment) on the main thread, in the order the transactions were
    // committed, as Android executes them, and follow the host's lifecycle from then on. A removed fragment goes down to
    // destroyed and leaves its container.
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _fragments = new List<Fragment>();
        readonly List<(Fragment Fragment, bool Removed)> _changes = new List<(Fragment, bool)>();
        readonly FragmentActivity _host;
        readonly Fragment _parent;
        bool _syncPosted;

        internal FragmentManager(FragmentActivity host, Fragment parent)
        {
            _host = host;
            _parent = parent;
        }

        internal FragmentActivity Host => _host ?? _parent?.Activity;

        FragmentState HostState => _parent?.State ?? _host?.FragmentHostState ?? FragmentState.Initial;

        public FragmentFactory FragmentFactory { get; set; } = new FragmentFactory();

        /// <summary>Not in AndroidX: the fragments added, in order.</summary>
        public IReadOnlyList<Fragment> Fragments => _fragments.ToList();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : _fragments.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => _fragments.LastOrDefault(f => f.ContainerId == id);

        internal ViewGroup ContainerFor(int containerId)
            => containerId == 0 ? null : _parent != null ? _parent.View?.FindViewById<ViewGroup>(containerId) : Host?.FindViewById<ViewGroup>(containerId);

        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            if (!_fragments.Contains(fragment)) _fragments.Add(fragment);
            _changes.Add((fragment, false));
            fragment.ParentFragmentManager = this;
            fragment.ContainerId = containerViewId;
            if (tag != null) fragment.Tag = tag;
        }

        internal void Replace(int containerViewId, Fragment fragment)
        {
            foreach (var old in _fragments.Where(f => f.ContainerId == containerViewId).ToList()) Remove(old);
            Add(containerViewId, fragment, null);
        }

        internal void Remove(Fragment fragment)
        {
            if (fragment != null && _fragments.Remove(fragment)) _changes.Add((fragment, true));
        }

        internal void SetHidden(Fragment fragment, bool hidden)
        {
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        internal void PostSync()
        {
            if (_syncPosted) return;
            _syncPosted = true;
            ActivityThread.Post(Sync);
        }

        /// <summary>Brings the fragments added and removed since the last time up to their host's state or down to destroyed,
        /// one after the other in the order committed (those that they commit in turn after them), then all the fragments
        /// to their host's state.</summary>
        internal void Sync()
        {
            _syncPosted = false;
            while (_changes.Count > 0)
            {
                var (fragment, removed) = _changes[0];
                _changes.RemoveAt(0);
                if (!removed && _fragments.Contains(fragment)) fragment.MoveTo(HostState);
                else if (removed && !_fragments.Contains(fragment))
                {
                    fragment.MoveTo(FragmentState.Initial);
                    fragment.ParentFragmentManager = null;
                }
            }
            foreach (var fragment in _fragments.ToList())
                if (_fragments.Contains(fragment)) fragment.MoveTo(HostState);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        FragmentTransaction Do(Action operation) { _operations.Add(operation); return this; }

        public FragmentTransaction Add(Fragment fragment, string tag) => Do(() => _manager.Add(0, fragment, tag));
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(() => _manager.Add(containerViewId, fragment, null));
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(() => _manager.Add(containerViewId, fragment, tag));

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(() => _manager.Replace(containerViewId, fragment));

        public FragmentTransaction Remove(Fragment fragment) => Do(() => _manager.Remove(fragment));
        public FragmentTransaction Show(Fragment fragment) => Do(() => _manager.SetHidden(fragment, false));
        public FragmentTransaction Hide(Fragment fragment) => Do(() => _manager.SetHidden(fragment, true));

        public int Commit()
        {
            // The operations change the manager's list during Commit, so FindFragmentByTag finds
            // the fragment at once; in AndroidX they run only when the transaction executes later
            // on the main thread.
            foreach (var operation in _operations) operation();
            _operations.Clear();
            _manager.PostSync();
            // Always 0 here; AndroidX returns the back stack entry's id, or a negative number when
            // the transaction was not added to the back stack.
            return 0;
        }

        /// <summary>
        /// The same as Commit; this stub has no state-loss check, so Commit also works after the
        /// state is saved, where AndroidX's Commit throws.
        /// </summary>
        public int CommitAllowingStateLoss() => Commit();
    }
}
