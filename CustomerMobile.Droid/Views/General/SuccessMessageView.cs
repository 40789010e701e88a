/*
 * Shows a success message with a tinted checkmark icon on a screen coloured from the form colour
 * constants. The message arrives through binding, and each assignment of it updates the text, the
 * icon and whether a back button is shown. Binding is applied at the end of OnCreate, after the
 * text view has been found, because the first bound value runs SetSuccessState straight away.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace CustomerMobile.Droid.Views.General
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class SuccessMessageView : BaseModalActionBarActivity
    {
        /// <summary>
        /// Each assignment redraws the screen from the new message.
        /// </summary>
        public SuccessMessage SuccessMessage
        {
            get => _successMessage;
            set
            {
                _successMessage = value;
                SetSuccessState();
            }
        }

        SuccessMessage _successMessage;
        TextView _successMessageTextView;

        /// <summary>
        /// The layout, fonts and colours are set before the binding is applied, since applying it
        /// can run SetSuccessState.
        /// </summary>
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_success_message);

            SetUpActionBar();

            var parentView = FindViewById<RelativeLayout>(Resource.Id.ParentLayoutView);
            _successMessageTextView = FindViewById<TextView>(Resource.Id.SuccessMessageTextView);
            var imageView = FindViewById<ImageView>(Resource.Id.SuccessIconImageView);

            // The checkmark icon is tinted with the same colour as the form's inner radio button.
            imageView.SetColorFilter(CoreColorConverter.GetColor(ColorConstants.FormRadioButtonInner));

            var font = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            _successMessageTextView.Typeface = font;

            parentView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            _successMessageTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            var set = this.CreateBindingSet<SuccessMessageView, SuccessMessageViewModel>();
            set.Bind(this).For(v => v.SuccessMessage).To(vm => vm.SuccessMessage);
            set.Apply();
        }

        /// <summary>
        /// The back button is shown only for messages that are not presented modally.
        /// </summary>
        void SetSuccessState()
        {
            _successMessageTextView.Text = SuccessMessage.Message;
            var circleView = FindViewById<ImageView>(Resource.Id.SuccessIconContainerImageView);
            circleView.SetImageResource(Resource.Drawable.checkmark_circle_icon);
            SetUpBackButton(!SuccessMessage.IsPresentedModally, false);
        }
    }
}
