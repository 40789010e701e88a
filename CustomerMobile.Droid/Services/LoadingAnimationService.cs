/*
 * Start records the running state and the message, removes any earlier overlay, and builds the
 * overlay either at once or after LoadDelay milliseconds. The overlay goes on the activity that
 * was on top when Start was called. Each Start takes a new start number, and a delayed or queued
 * show draws only if the service is still running and its number is still the latest, so a Stop or
 * a newer Start in between cancels it. Stop clears the references under the lock and removes the
 * view on its own thread, and SetLoadingMessage updates the shown text.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Droid.Helpers;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace CustomerMobile.Droid.Services
{
    /// <summary>
    /// Shows the loading animation as an overlay view (a progress spinner and the loading message) over the content of the
    /// current top activity, and keeps whether it is running and with which message.
    /// </summary>
    public class LoadingAnimationService : ILoadingAnimationService
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private View _overlayView;
        private TextView _messageTextView;
        /// <summary>
        /// Counts Start calls. For example, Start gets 1 with a delay, then a second Start gets 2
        /// before the delay ends; the first continuation sees 1 != 2 and draws nothing.
        /// </summary>
        private int _startCount;
        /// <summary>
        /// Guards the overlay and message references, which both Stop and the UI-thread show
        /// change.
        /// </summary>
        private readonly object _overlayLock = new object();

        public bool IsRunning { get; private set; }
        /// <summary>
        /// Becomes true only once the overlay is added, so it is false during the delay even while
        /// IsRunning is true.
        /// </summary>
        public bool IsShowing => _overlayView != null;
        public string LoadingMessage { get; private set; }
        /// <summary>
        /// In milliseconds, as passed to Task.Delay.
        /// </summary>
        public int LoadDelay { get; private set; } = NumberConstants.Storage.DefaultLoadingAnimationDelay;

        public LoadingAnimationService(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void Start(string loadingMessage, bool delay = false, bool isDarkTheme = false, bool isOverlay = false, bool isOpaque = true, bool shouldAllowInteraction = false, bool overrideIfAlreadyRunning = false, bool topHalfOfScreen = false, bool showCancelButton = false)
        {
            // A Start while one is running is ignored unless asked to replace it, so the current
            // message and overlay stay.
            if (IsRunning && !overrideIfAlreadyRunning)
            {
                return;
            }

            // Removes the earlier start's overlay; IsRunning is set back to true just after.
            Stop();
            IsRunning = true;
            LoadingMessage = loadingMessage;
            var startId = ++_startCount;
            // Captured now, so even a delayed overlay goes on the activity that was on top at
            // Start.
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (delay)
            {
                // The continuation runs on a thread-pool thread; ShowOverlay hands the view work
                // to the activity's UI thread.
                Task.Delay(LoadDelay).ContinueWith(task =>
                {
                    if (IsRunning && startId == _startCount)
                    {
                        ShowOverlay(activity, startId, isDarkTheme, isOverlay, isOpaque, shouldAllowInteraction, topHalfOfScreen, showCancelButton);
                    }
                });
            }
            else
            {
                ShowOverlay(activity, startId, isDarkTheme, isOverlay, isOpaque, shouldAllowInteraction, topHalfOfScreen, showCancelButton);
            }
        }

        public void SetLoadingMessage(string message)
        {
            // Stored first, so an overlay built later, for example after the delay, shows the new
            // message. The local copy keeps the posted action on this view even if Stop clears the
            // field first.
            LoadingMessage = message;
            var messageTextView = _messageTextView;
            messageTextView?.Post(() => messageTextView.Text = message);
        }

        public void SetLoadDelay(int newDelay)
        {
            LoadDelay = newDelay;
        }

        public void Stop()
        {
            View overlayView;
            lock (_overlayLock)
            {
                IsRunning = false;
                overlayView = _overlayView;
                _overlayView = null;
                _messageTextView = null;
            }
            // Removal is posted to the view's own thread, outside the lock, so Stop can be called
            // from a thread other than the UI thread.
            overlayView?.Post(() => overlayView.RemoveFromParent());
        }

        private void ShowOverlay(Activity activity, int startId, bool isDarkTheme, bool isOverlay, bool isOpaque, bool shouldAllowInteraction, bool topHalfOfScreen, bool showCancelButton)
        {
            activity?.RunOnUiThread(() =>
            {
                // Checked again on the UI thread, because the start may have been stopped or
                // replaced while this action waited. A finishing activity gets no overlay.
                if (!IsRunning || startId != _startCount || activity.IsFinishing)
                {
                    return;
                }

                var textColor = isDarkTheme ? Color.White : Color.Black;
                // Fully opaque only when isOpaque is set and isOverlay is not; otherwise alpha is
                // 200 of 255, so the screen shows through.
                var backgroundAlpha = (byte)(isOpaque && !isOverlay ? 255 : 200);
                var backgroundColor = isDarkTheme ? new Color(0, 0, 0, backgroundAlpha) : new Color(255, 255, 255, backgroundAlpha);

                // Clickable so that the overlay takes the touches meant for the screen beneath it
                var overlay = new FrameLayout(activity) { Clickable = !shouldAllowInteraction };
                overlay.SetBackgroundColor(backgroundColor);

                var content = new LinearLayout(activity) { Orientation = Orientation.Vertical };
                content.SetGravity(GravityFlags.CenterHorizontal);
                content.AddView(new ProgressBar(activity) { Indeterminate = true });

                var messageTextView = new TextView(activity) { Text = LoadingMessage, Gravity = GravityFlags.Center };
                messageTextView.SetTextColor(textColor);
                content.AddView(messageTextView);

                if (showCancelButton)
                {
                    var cancelButton = new Button(activity) { Text = _localizableStringsService.GetStringForKey("Cancel") };
                    // Cancel only calls Stop, which removes this overlay and clears IsRunning.
                    cancelButton.Click += (sender, e) => Stop();
                    content.AddView(cancelButton);
                }

                // With topHalfOfScreen the content sits at the top centre instead of the middle.
                var gravity = topHalfOfScreen ? GravityFlags.CenterHorizontal | GravityFlags.Top : GravityFlags.Center;
                overlay.AddView(content, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, gravity));

                var contentView = activity.FindViewById<ViewGroup>(Android.Resource.Id.Content);
                lock (_overlayLock)
                {
                    // Checked again under the lock, so a Stop that ran while the views were being
                    // built is not followed by adding an overlay that nothing would remove.
                    if (!IsRunning || startId != _startCount)
                    {
                        return;
                    }

                    // Fills the activity's content frame and is drawn above the existing content,
                    // since it is added last.
                    contentView.AddView(overlay, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

                    _overlayView = overlay;
                    _messageTextView = messageTextView;
                }
            });
        }
    }
}
