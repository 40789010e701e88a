// Stand-in for Android.App.Application, Service and Instrumentation (Mono.Android). Instrumentation is the real Android
// class through which the system (here the console runner or a test) creates activities and calls their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        static Application _current;
        readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { _current ??= this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _current ??= this; }

        /// <summary>The application the system created (a plain Application if none was).</summary>
        public static Context Context => _current ??= new Application();

        internal static void SetCurrent(Application application) => _current = application;

        /// <summary>
        /// The package name is the app assembly's name in lower case, or "app" with no such
        /// assembly; Android reads it from the manifest.
        /// </summary>
        internal static string PackageNameOf()
            => ActivityThread.AppAssembly?.GetName().Name?.ToLowerInvariant() ?? "app";

        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks) _callbacks.Add(callback);
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_callbacks) callbacks = _callbacks.ToArray();
            foreach (var callback in callbacks) call(callback);
        }

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    public abstract class Service : ContextWrapper
    {
        protected Service() { }
    }

    public class Instrumentation : Java.Lang.Object
    {
        /// <summary>Creates the app's Application (Instrumentation.newApplication) and makes it Application.Context.</summary>
        public static Application NewApplication(Type applicationType, Context context)
        {
            var application = (Application)CreatePeer(applicationType);
            if (context != null) application.Attach(context);
            Application.SetCurrent(application);
            return application;
        }

        public void CallApplicationOnCreate(Application app)
        {
            Application.SetCurrent(app);
            app.OnCreate();
        }

        /// <summary>Creates an activity of the given class and attaches its base context, application and intent.</summary>
        public Activity NewActivity(Type activityType, Context context, Intent intent)
        {
            var activity = (Activity)CreatePeer(activityType);
            activity.Attach(context ?? Application.Context, Application.Context as Application, intent ?? new Intent(context, activityType));
            return activity;
        }

        // A Java-backed class: by its default constructor, else by the (IntPtr, JniHandleOwnership) one that bound classes have.
        static object CreatePeer(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
        }

        static void Dispatch(Activity activity, Action<Application.IActivityLifecycleCallbacks> call)
            => (activity.Application ?? Application.Context as Application)?.Dispatch(call);

        /// <summary>
        /// Each Call method here sends the lifecycle callbacks after the activity's On method has
        /// returned, while on Android the base Activity.onCreate, onStart, onResume, onPause,
        /// onStop and onDestroy send them, so there they come at the override's base call.
        /// </summary>
        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.PerformCreate(icicle);
            Dispatch(activity, c => c.OnActivityCreated(activity, icicle));
        }

        public void CallActivityOnStart(Activity activity)
        {
            activity.PerformStart();
            Dispatch(activity, c => c.OnActivityStarted(activity));
        }

        /// <summary>
        /// PerformRestart also runs OnStart here, and no OnActivityStarted callback goes out;
        /// Android's callActivityOnRestart calls onRestart alone.
        /// </summary>
        public void CallActivityOnRestart(Activity activity) => activity.PerformRestart();

        public void CallActivityOnResume(Activity activity)
        {
            activity.PerformResume();
            Dispatch(activity, c => c.OnActivityResumed(activity));
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.PerformPause();
            Dispatch(activity, c => c.OnActivityPaused(activity));
        }

        public void CallActivityOnStop(Activity activity)
        {
            activity.PerformStop();
            Dispatch(activity, c => c.OnActivityStopped(activity));
        }

        public void CallActivityOnDestroy(Activity activity)
        {
            activity.PerformDestroy();
            Dispatch(activity, c => c.OnActivityDestroyed(activity));
        }

        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);
    }
}
