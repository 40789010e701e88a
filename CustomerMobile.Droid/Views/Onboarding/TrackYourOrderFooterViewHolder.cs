/*
 * Shows footer HTML from the bound view model in one text view, styled with the form text color
 * and the light font. Binding waits until a data context exists. After that, each change of the
 * view model's Title flows into HtmlBody, which renders it and sends tapped links to the view
 * model's internal browser.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Core.Constants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Onboarding
{
    public class TrackYourOrderFooterViewHolder : BaseTrackYourOrderAnimatingItemViewHolder
    {
        /// <summary>
        /// Looked up once in the constructor, and HtmlBody writes into it on every bound update.
        /// </summary>
        private TextView _footerTextView;

        private string _htmlBody;

        public string HtmlBody
        {
            get
            {
                return _htmlBody;
            }
            set
            {
                // The value is stored even when it is null or whitespace, but in that case the
                // text view keeps what it showed before.
                _htmlBody = value;

                if (!string.IsNullOrWhiteSpace(HtmlBody))
                {
                    HtmlTextViewHelper.SetHtmlString(_footerTextView, HtmlBody, new MvvmCross.Commands.MvxCommand<string>((url) =>
                    {
                        (DataContext as TrackYourOrderFooterViewModel).OpenInternalBrowser(url);
                    }));
                }
            }
        }

        public TrackYourOrderFooterViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {

            _footerTextView = view.FindViewById<TextView>(Resource.Id.textview_footer);
            _footerTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _footerTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<TrackYourOrderFooterViewHolder, TrackYourOrderFooterViewModel>();
                set.Bind(this).For(v => v.HtmlBody).To(vm => vm.Title);
                set.Apply();
            });
        }
    }
}
