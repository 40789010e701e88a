// Stand-in for the Android-only service libraries the Droid calls: Firebase (Xamarin.Firebase.Analytics / Messaging),
// Mindscape.Raygun4Net, Microsoft.AppCenter (+ Crashes), Xamarin.Facebook, Xamarin.Essentials.Platform, Lottie
// (Com.Airbnb.Lottie) and ViewPagerIndicator (Com.ViewPagerIndicator). Nothing leaves the machine: events are dropped.
// Firebase Messaging gives the device a token and hands the app's messaging service what Firebase would send it
// (FirebaseMessaging.IssueNewToken / Deliver).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp InitializeApp(Context context) => new FirebaseApp();
    }
}

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        /// <summary>
        /// LogEvent and SetCurrentScreen do nothing in this stub and ignore their arguments, unlike
        /// Firebase Analytics, which records each event and sends it to Firebase.
        /// </summary>
        public void LogEvent(string name, Bundle @params) { }

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) { }

        public static class Param
        {
            public const string ItemCategory = "item_category";
            public const string ItemName = "item_name";
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        public const string DefaultToken = "stand-in-firebase-token";

        static string _token = DefaultToken;

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>This device's token (there is no Firebase here), as the task's result.</summary>
        public Android.Gms.Tasks.Task GetToken() => new Android.Gms.Tasks.CompletedTask(new Java.Lang.StringCharSequence(_token));

        /// <summary>Not in Firebase: what Firebase does when it gives this device a new token. GetToken gives it from
        /// now on, and the app's messaging service is told (OnNewToken).</summary>
        public static void IssueNewToken(string token)
        {
            _token = token;
            AppService().OnNewToken(token);
        }

        /// <summary>Not in Firebase: what Firebase does when a message for this device arrives. The app's messaging
        /// service (the Service with the intent filter com.google.firebase.MESSAGING_EVENT) gets it in OnMessageReceived.</summary>
        public static void Deliver(IDictionary<string, string> data) => AppService().OnMessageReceived(new RemoteMessage(data));

        static FirebaseMessagingService AppService()
        {
            var type = Android.App.ActivityThread.AppAssembly.GetTypes().Single(t => typeof(FirebaseMessagingService).IsAssignableFrom(t)
                && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>()
                    .Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")));
            var service = (FirebaseMessagingService)Activator.CreateInstance(type);
            service.Attach(Android.App.Application.Context);
            return service;
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data; }
        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
        public virtual void OnNewToken(string token) { }
    }
}

namespace Mindscape.Raygun4Net
{
    using Mindscape.Raygun4Net.Messages;

    public enum RaygunPulseEventType
    {
        ViewLoaded,
        NetworkCall,
    }

    public class RaygunClient
    {
        public static RaygunClient Current { get; private set; }

        public static RaygunClient Initialize(string apiKey) => Current = new RaygunClient();

        public RaygunClient AttachPulse(Activity mainActivity) => this;

        public RaygunIdentifierMessage UserInfo { get; set; }

        /// <summary>
        /// SendInBackground and SendPulseTimingEvent do nothing here, and Initialize ignores its
        /// API key, unlike Raygun4Net, whose client sends these reports to Raygun.
        /// </summary>
        public void SendInBackground(Exception exception, IList<string> tags) { }

        public void SendPulseTimingEvent(RaygunPulseEventType eventType, string name, long milliseconds) { }
    }
}

namespace Mindscape.Raygun4Net.Messages
{
    public class RaygunIdentifierMessage
    {
        public RaygunIdentifierMessage(string user) { Identifier = user; }
        public string Identifier { get; }
        public string FirstName { get; set; }
        public string UUID { get; set; }
        public bool IsAnonymous { get; set; }
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
        public static void SetUserId(string userId) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        /// <summary>
        /// TrackError is a no-op in this stub, and AppCenter.Start above is one too, unlike App
        /// Center Crashes, which records the handled error with its properties and uploads it.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        public static string ApplicationId { get; set; }
        public static void SdkInitialize(Context applicationContext) { }
    }
}

namespace Xamarin.Facebook.AppEvents
{
    public static class AppEventsLogger
    {
        public static void ActivateApp(Context context, string applicationId) { }
    }
}

namespace Xamarin.Essentials
{
    // Stand-in for Xamarin.Essentials.Platform (Android part); Preferences is in stubs/Xamarin.Essentials.
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle) { }
    }
}

namespace Com.Airbnb.Lottie
{
    public class LottieAnimationView : ImageView
    {
        readonly List<Android.Animation.Animator.IAnimatorListener> _listeners = new List<Android.Animation.Animator.IAnimatorListener>();

        public LottieAnimationView(Context context) : base(context) { }
        public LottieAnimationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected LottieAnimationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool IsAnimating { get; private set; }

        public void SetAnimation(string assetName) { }
        public void Loop(bool loop) { }
        public void AddAnimatorListener(Android.Animation.Animator.IAnimatorListener listener) => _listeners.Add(listener);
        /// <summary>
        /// Unlike the Lottie view, these only flip IsAnimating. SetAnimation loads nothing, no
        /// frame is drawn and the listeners in _listeners are never called. IsAnimating stays true
        /// until CancelAnimation, even when not looping.
        /// </summary>
        public void PlayAnimation() => IsAnimating = true;
        public void CancelAnimation() => IsAnimating = false;
    }
}

namespace Com.ViewPagerIndicator
{
    public class CirclePageIndicator : View
    {
        public CirclePageIndicator(Context context) : base(context) { }
        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CirclePageIndicator(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected CirclePageIndicator(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetViewPager(AndroidX.ViewPager.Widget.ViewPager view) { }
        public void SetFillColor(Android.Graphics.Color fillColor) { }
        public void SetPageColor(Android.Graphics.Color pageColor) { }
    }
}
