// Stand-in for Android.Content.Context and ContextWrapper (Mono.Android): resources, assets, files and preferences under
// ActivityThread.DataDirectory, system services, and StartActivity handed to ActivityThread.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Net;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";
        public const string LayoutInflaterService = "layout_inflater";
        public const string WindowService = "window";

        readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Context ApplicationContext => Application.Context;
        public virtual Java.Lang.ClassLoader ClassLoader => Java.Lang.ClassLoader.App;
        public virtual string PackageName => Application.PackageNameOf();
        public virtual PackageManager PackageManager { get; } = new PackageManager();
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual Java.IO.File FilesDir => new Java.IO.File(ActivityThread.DataPath("files"));
        public virtual Java.IO.File CacheDir => new Java.IO.File(ActivityThread.DataPath("cache"));

        public virtual Java.IO.File GetExternalFilesDir(string type)
            => new Java.IO.File(ActivityThread.DataPath(Path.Combine("external", type ?? string.Empty)));

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (_services)
            {
                if (!_services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        InputMethodService => new InputMethodManager(),
                        NotificationService => new NotificationManager(),
                        ConnectivityService => new ConnectivityManager(),
                        LayoutInflaterService => new LayoutInflater(this),
                        WindowService => new WindowManagerImpl(),
                        _ => null,
                    };
                    if (service != null) _services[name] = service;
                }
                return service;
            }
        }

        /// <summary>
        /// Only these four classes map to a service; any other, the window manager too, gives null
        /// here, while Android's getSystemService(Class) also returns the window manager.
        /// </summary>
        public Java.Lang.Object GetSystemService(Java.Lang.Class serviceClass)
        {
            var type = serviceClass.Type;
            if (type == typeof(NotificationManager)) return GetSystemService(NotificationService);
            if (type == typeof(InputMethodManager)) return GetSystemService(InputMethodService);
            if (type == typeof(ConnectivityManager)) return GetSystemService(ConnectivityService);
            if (type == typeof(LayoutInflater)) return GetSystemService(LayoutInflaterService);
            return null;
        }

        public virtual void StartActivity(Intent intent) => StartActivity(intent, null);

        public virtual void StartActivity(Intent intent, Bundle options) => ActivityThread.OnStartActivity(this, intent, options);

        public string GetString(int resId) => Resources.GetString(resId);

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        /// <summary>
        /// Always Granted here, while Android gives Denied for a permission the app does not hold.
        /// </summary>
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }
        protected ContextWrapper() { }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context BaseContext { get; private set; }

        protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;

        internal void Attach(Context @base) => AttachBaseContext(@base);
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }

        /// <summary>
        /// ClassName is the .NET full name here; in Mono.Android this constructor uses the Java
        /// class name generated for the type.
        /// </summary>
        public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName, cls.FullName) { Type = cls; }


        public string PackageName { get; }
        public string ClassName { get; }

        /// <summary>Not in Android: the .NET class that the name stands for, so that the runner can create it.</summary>
        public Type Type { get; }
    }
}

namespace Android.Net
{
    // Stand-in for android.net.ConnectivityManager: reports ActivityThread.NetworkConnected.
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => Android.App.ActivityThread.NetworkConnected ? new NetworkInfo() : null;
    }

    // Stand-in for android.net.NetworkInfo.
    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => Android.App.ActivityThread.NetworkConnected;
    }
}
