// Stand-in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): FragmentActivity, Fragment, DialogFragment,
// FragmentManager (keeps the fragments added by tag; transactions apply at once; FragmentFactory creates a fragment
// class by name). No fragment lifecycle is run here.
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

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this);
    }

    public class Fragment : Java.Lang.Object
    {
        FragmentManager _childFragmentManager;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => ParentFragmentManager?.Host;
        public Context Context => Activity ?? Application.Context;
        public Resources Resources => Context.Resources;
        public View View { get; internal set; }
        public string Tag { get; internal set; }
        internal int ContainerId { get; set; }
        public bool IsHidden { get; internal set; }
        public FragmentManager ParentFragmentManager { get; internal set; }
        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(Activity);

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnDestroy() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }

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

        public void SetStyle(int style, int theme) { }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Context);

        public void Show(FragmentManager manager, string tag) => Show(manager.BeginTransaction(), tag);

        public int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            transaction.Commit();
            Dialog ??= OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.Show();
            return 0;
        }

        public virtual void Dismiss()
        {
            Dialog?.Dismiss();
            ParentFragmentManager?.BeginTransaction().Remove(this).Commit();
        }

    }

    public class FragmentFactory : Java.Lang.Object
    {
        /// <summary>Creates the fragment class named (simple or full .NET name, or the name its [Register] gives).</summary>
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className)
        {
            var type = FindType(className) ?? throw new InvalidOperationException($"Unable to instantiate fragment {className}: no such fragment class");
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
                    && (t.FullName == className || t.Name == className || t.GetCustomAttribute<RegisterAttribute>(false)?.Name?.Replace('/', '.') == className));
                if (match != null) return match;
            }
            return null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> _fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity host) { Host = host; }

        internal FragmentActivity Host { get; }

        public FragmentFactory FragmentFactory { get; set; } = new FragmentFactory();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) => tag == null ? null : _fragments.LastOrDefault(f => f.Tag == tag);

        public Fragment FindFragmentById(int id) => _fragments.LastOrDefault(f => f.ContainerId == id);


        internal void Add(int containerViewId, Fragment fragment, string tag)
        {
            if (!_fragments.Contains(fragment)) _fragments.Add(fragment);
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
            if (fragment != null && _fragments.Remove(fragment)) fragment.ParentFragmentManager = null;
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
        public FragmentTransaction Show(Fragment fragment) => Do(() => fragment.IsHidden = false);
        public FragmentTransaction Hide(Fragment fragment) => Do(() => fragment.IsHidden = true);

        public int Commit()
        {
            foreach (var operation in _operations) operation();
            _operations.Clear();
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();
    }
}
