// Stand-in for Android.App.Activity and Android.App.Result (Mono.Android): the lifecycle methods that Instrumentation
// calls, the content view (its root inflated from the layout id), child views by id, Finish and activity starts.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Activity : ContextThemeWrapper
    {
        View _content;
        FrameLayout _contentParent;
        Window _window;
        FragmentManager _fragmentManager;

        public Activity() { }

        internal void Attach(Context context, Application application, Intent intent)
        {
            Attach(context);
            Application = application;
            Intent = intent;
        }

        public Intent Intent { get; set; }
        public Application Application { get; private set; }
        public bool IsFinishing { get; private set; }
        public string Title { get; set; }
        public Window Window => _window ??= new Window(this);
        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public FragmentManager FragmentManager => _fragmentManager ??= new FragmentManager(this);
        public override Context ApplicationContext => Application ?? base.ApplicationContext;

        internal void PerformCreate(Bundle icicle) => OnCreate(icicle);
        internal void PerformStart() => OnStart();
        internal void PerformRestart() { OnRestart(); OnStart(); }
        internal void PerformResume() { OnResume(); OnPostResume(); }
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        // The phone destroys an activity only for good (it re-creates none), so, as ActivityThread does then, it is finishing.
        internal void PerformDestroy() { IsFinishing = true; OnDestroy(); }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        /// <summary>Records the layout and inflates its root view into the content frame; children come on demand through FindViewById.</summary>
        public virtual void SetContentView(int layoutResID)
        {
            ContentLayoutId = layoutResID;
            SetContentView(LayoutInflater.Inflate(layoutResID, ContentParent, false));
        }

        public virtual void SetContentView(View view)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view);
            _content = view;
        }

        /// <summary>Not in Android: the layout id last given to SetContentView (0 if none), for the runner.</summary>
        public int ContentLayoutId { get; private set; }

        // The frame (android.R.id.content) that holds the content view.
        FrameLayout ContentParent => _contentParent ??= new FrameLayout(this) { Id = Android.Resource.Id.Content };

        public View FindViewById(int id) => FindViewById<View>(id);

        public T FindViewById<T>(int id) where T : View
            => id == Android.Resource.Id.Content && ContentParent is T frame ? frame : (_content ?? ContentParent).FindViewById<T>(id);

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityThread.FinishActivity?.Invoke(this);
        }

        public void FinishAffinity() => Finish();

        public void RunOnUiThread(Action action) => action();

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            if (ActivityThread.StartActivityForResult != null) ActivityThread.StartActivityForResult(this, intent, requestCode);
            else StartActivity(intent);
        }

        /// <summary>The permissions are granted at once, as on a device where the user already allowed them.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
            => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions ?? new string[0], _ => Permission.Granted));

    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() { }
    }
}
