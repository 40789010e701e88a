/*
 * Binds one row of the notifications recycler list to a NotificationLineItemViewModel and drives
 * its delete interaction. The constructor looks up the row's views and styles their fonts and
 * colours. It defers binding until a data context exists, after which the view model pushes state
 * through the IsRedDot, IsDotted, IsDeleting and IsDeleteButtonVisible setters. Showing the delete
 * button slides the content left to reveal it. Deleting swaps the button's icon for a frame
 * animation, and ToggleDeleteButtonVisibility and the IsDeleting setter each consult the other
 * flag.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Notifications
{
    public class NotificationLineItemViewHolder : MvxRecyclerViewHolder
    {
        private View _circleView;
        private TextView _headingTextView;
        private TextView _paragraphTextView;
        private TextView _linkTextView;
        private View _separator;

        private LinearLayout _deleteButtonLayout;
        private ImageView _deleteButtonImageView;
        private ImageView _animationImageView;
        private RelativeLayout _notificationContentLayout;
        private AnimationDrawable _loadingAnimation;

        /// <summary>
        /// The backing fields keep the last bound values, so ToggleDeleteButtonVisibility can
        /// re-check IsDeleting whenever visibility changes.
        /// </summary>
        private bool _isDeleting;
        private bool _isDeleteButtonVisible;
        private bool _isRedDot;
        private bool _isDotted;
        public bool IsDeleting
        {
            set
            {
                _isDeleting = value;
                // When deleting starts, the animation replaces the delete icon. When it stops, the
                // animation halts and the row is redrawn for the current delete-button visibility.
                if (IsDeleting)
                {
                    AnimateDelete();
                }
                else
                {
                    _loadingAnimation.Stop();
                    ToggleDeleteButtonVisibility(IsDeleteButtonVisible);
                }
            }
            get { return _isDeleting; }
        }
        public bool IsDeleteButtonVisible
        {
            get { return _isDeleteButtonVisible; }
            set
            {
                _isDeleteButtonVisible = value;
                ToggleDeleteButtonVisibility(IsDeleteButtonVisible);
            }
        }

        public bool IsRedDot {
            set {
                _isRedDot = value;
                // Important notifications get the important drawable; every other row gets the
                // unread drawable.
                var circle = IsRedDot ?
                    Resource.Drawable.notificationImportantDrawable :
                    Resource.Drawable.notificationUnreadDrawable;
                _circleView.SetBackgroundResource(circle);
            }
            get { return _isRedDot; }
        }

        public bool IsDotted
        {
            set
            {
                _isDotted = value;
                // Invisible rather than Gone keeps the circle's space in the layout, so read and
                // unread rows keep the same text position.
                _circleView.Visibility = IsDotted ? ViewStates.Visible : ViewStates.Invisible;
            }
            get { return _isDotted; }
        }
        public int Id { get; set; }

        public NotificationLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _circleView = view.FindViewById<View>(Resource.Id.notificationCurrentCircle);
            _headingTextView = view.FindViewById<TextView>(Resource.Id.notificationHeading);
            _paragraphTextView = view.FindViewById<TextView>(Resource.Id.notificationParagraph);
            _linkTextView = view.FindViewById<TextView>(Resource.Id.notificationLink);
            _separator = view.FindViewById<View>(Resource.Id.formCellSeparator);
            _deleteButtonLayout = view.FindViewById<LinearLayout>(Resource.Id.notificationDeleteButtonLayout);
            _deleteButtonImageView = view.FindViewById<ImageView>(Resource.Id.notificationDeleteButtonImageView);
            _notificationContentLayout = view.FindViewById<RelativeLayout>(Resource.Id.notificationParentLayout);

            _animationImageView = view.FindViewById<ImageView>(Resource.Id.notificationAnimationImageView);
            // The loading drawable is set as the background and then read back as an
            // AnimationDrawable. That resource must therefore be an animation list, or the cast
            // throws. This one instance is started and stopped later.
            _animationImageView.SetBackgroundResource(Resource.Drawable.imageWithTextLoadingDrawable);
            _loadingAnimation = (AnimationDrawable)_animationImageView.Background;

            // Fonts are loaded from the given activity's assets each time a holder is constructed.
            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _paragraphTextView.Typeface = lightTypeface;
            _linkTextView.Typeface = lightTypeface;
            var regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _headingTextView.Typeface = regularTypeface;

            _headingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.NotificationsHeadingText));
            _paragraphTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.NotificationsParagraphText));
            _linkTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // DelayBind postpones these bindings until the holder receives its data context, since
            // the row's view model is not known when the view is built.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<NotificationLineItemViewHolder, NotificationLineItemViewModel>();
                set.Bind(_headingTextView).To(vm => vm.HeadingText);
                set.Bind(_paragraphTextView).To(vm => vm.ParagraphText);
                set.Bind(_linkTextView).To(vm => vm.LinkText);
                set.Bind(_linkTextView).For("Click").To(vm => vm.LinkTapped);
                set.Bind(_deleteButtonLayout).For("Click").To(vm => vm.DeleteCommand);

                // bind the notification item view holders, so we can update the deleting state, and if the delete button should be 
                // shown or not
                set.Bind(this).For(v => v.IsRedDot).To(vm => vm.IsImportant);
                set.Bind(this).For(v => v.IsDotted).To(vm => vm.IsUnread);
                set.Bind(this).For(v => v.IsDeleting).To(vm => vm.IsDeleting);
                set.Bind(this).For(v => v.Id).To(vm => vm.Id);
                set.Bind(this).For(v => v.IsDeleteButtonVisible).To(vm => vm.IsDeleteButtonVisible);

                set.Apply();
            });
        }
         
        public void ToggleDeleteButtonVisibility(bool showDeleteButton)
        {
            if (showDeleteButton)
            {
                _deleteButtonLayout.Visibility = ViewStates.Visible;
                _deleteButtonImageView.Visibility = ViewStates.Visible;
                _animationImageView.Visibility = ViewStates.Gone;

                // The content shifts left by the delete icon size in pixels, uncovering the
                // button. For example, a dimension of 48 px gives TranslationX = -48. The else
                // branch puts it back at 0.
                int translationX = -Setup.Context.Resources.GetDimensionPixelSize(Resource.Dimension.deleteButtonIconSize);
                _notificationContentLayout.TranslationX = translationX;

                // The lines above just hid the animation view, so AnimateDelete runs again to keep
                // it showing when the button appears while a delete is already in progress.
                if (IsDeleting)
                {
                    AnimateDelete();
                }
            }
            else {
                // Resets the icon's background to the delete drawable before the whole layout is
                // hidden.
                _deleteButtonImageView.SetBackgroundResource(Resource.Drawable.delete);
                _deleteButtonLayout.Visibility = ViewStates.Gone;

                _notificationContentLayout.TranslationX = 0;

                if (_loadingAnimation != null)
                {
                    _loadingAnimation.Stop();
                }
            }
        }

        private void AnimateDelete()
        {
            // Hides the delete icon, shows the animation view in its place and starts the frames.
            // Stopping is left to the IsDeleting setter and ToggleDeleteButtonVisibility.
            _deleteButtonImageView.Visibility = ViewStates.Gone;
            _animationImageView.Visibility = ViewStates.Visible;
            _loadingAnimation.Start();
        }
    }
}
