/*
 * Shows the user's notifications in a recycler list, with a text message shown instead when there
 * are none. OnCreate sets the layout and action bar, finds the list and message views, attaches
 * the adapter and styles the message. It then binds the list items, item taps, the message text
 * and its visibility to the view model. Last, it attaches a touch helper built on the same
 * adapter, and an item animator.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Notifications
{
    [Activity(
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/ActionBarActivityTheme")]
    public class NotificationsView : BaseModalActionBarActivity
    {
        private NotificationsRecyclerViewAdapter _recyclerAdapter;
        private TextView _noNotificationsMessageTextView;

        /// <summary>
        /// Set through the binding below. Gone rather than Invisible frees the message's layout
        /// space, and the getter reads the view itself, so it works only after OnCreate has found
        /// the text view.
        /// </summary>
        public bool IsNoNotificationsMessageVisible
        {
            get => _noNotificationsMessageTextView.Visibility == Android.Views.ViewStates.Visible;
            set => _noNotificationsMessageTextView.Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.NotificationsView);

            SetUpActionBar();
            SetUpBackButton(false);

            // Both lookups must follow SetContentView; before it the layout is not inflated and
            // FindViewById finds nothing.
            _recyclerView = FindViewById<MvxRecyclerView>(Resource.Id.RecyclerView);
            _noNotificationsMessageTextView = FindViewById<TextView>(Resource.Id.NoNotificationsMessageTextView);

            // Tells the list that item changes never resize the list itself, so it can skip a full
            // relayout on each change.
            _recyclerView.HasFixedSize = true;

            _recyclerAdapter = new NotificationsRecyclerViewAdapter(this);
            _recyclerView.SetAdapter(_recyclerAdapter);

            _noNotificationsMessageTextView.Typeface = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            _noNotificationsMessageTextView.SetTextColor(
                CoreColorConverter.GetColor(
                    ColorConstants.NotificationsParagraphText));

            var set = this.CreateBindingSet<NotificationsView, NotificationsViewModel>();
            set.Bind(_recyclerView)
                .For(v => v.ItemsSource)
                .To(vm => vm.NotificationModels);
            set.Bind(_recyclerView)
                .For(v => v.ItemClick)
                .To(vm => vm.NotificationSelectedCommand);
            set.Bind(_noNotificationsMessageTextView)
                .To(vm => vm.NoNotificationsMessageText);
            // Binds the view to its own property, whose setter toggles the message's visibility;
            // Apply starts every binding in the set.
            set.Bind(this)
                .For(x => x.IsNoNotificationsMessageVisible)
                .To(x => x.IsNoNotificationsMessageVisible);
            set.Apply();

            // The callback gets the same adapter the list shows, so touch gestures act on the
            // bound rows.
            var callback = new NotificationsViewItemTouchHelper(_recyclerAdapter);
            var _touchHelper = new ItemTouchHelper(callback);
            _touchHelper.AttachToRecyclerView(_recyclerView);
            _recyclerView.SetItemAnimator(new DefaultItemAnimator());
        }
    }
}
