/*
 * Shows a product item with a plain title and an HTML body, both in the form text color, with the
 * regular font for the title and the light font for the body. Once a data context exists, Title is
 * bound straight to the title text view. Description goes through HtmlBody, which renders the HTML
 * and sends tapped links to the view model's internal browser.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Core.Constants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Onboarding
{
    public class TrackYourOrderProductItemViewHolder : BaseTrackYourOrderAnimatingItemViewHolder
    {
        private TextView _bodyTextView;

        private string _htmlBody;

        public string HtmlBody
        {
            get
            {
                return _htmlBody;
            }
            set
            {
                // Stored before the check, so a null or whitespace description is kept but leaves
                // the body text unchanged.
                _htmlBody = value;

                if (!string.IsNullOrWhiteSpace(HtmlBody))
                {
                    HtmlTextViewHelper.SetHtmlString(_bodyTextView, HtmlBody, new MvvmCross.Commands.MvxCommand<string>((url) =>
                    {
                        (DataContext as TrackYourOrderProductItemViewModel).OpenInternalBrowser(url);
                    }));
                }
            }
        }

        public TrackYourOrderProductItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // The title view stays a local because the deferred binding closure captures it, so no
            // field is needed.
            TextView titleTextView = view.FindViewById<TextView>(Resource.Id.textview_title);
            _bodyTextView = view.FindViewById<TextView>(Resource.Id.textview_body);
            titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            titleTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _bodyTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _bodyTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<TrackYourOrderProductItemViewHolder, TrackYourOrderProductItemViewModel>();
                set.Bind(titleTextView).To(vm => vm.Title);
                set.Bind(this).For(v => v.HtmlBody).To(vm => vm.Description);
                set.Apply();
            });
        }
    }
}
