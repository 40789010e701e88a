/*
 * Builds the row for an action line item in a form list. It finds the title, subtitle and
 * separator once, gives both texts the light font and the form colours, and waits for a
 * FormActionLineItemViewModel data context before binding. The subtitle is bound twice: once for
 * its text and once for its visibility.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using Android.App;
using Android.Graphics;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormActionLineItemViewHolder : MvxRecyclerViewHolder
    {
        public FormActionLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            RelativeLayout containerLayout = (RelativeLayout)view.FindViewById(Resource.Id.container);
            var titleTextView = (TextView)view.FindViewById(Resource.Id.text_title);
            var subtitleTextView = (TextView)view.FindViewById(Resource.Id.text_subtitle);
            var separatorView = view.FindViewById(Resource.Id.view_separator);

            // The typeface is loaded from the activity's assets and shared by both text views, so
            // FontHelper.LightFontFile must name an asset that exists there.
            var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = subtitleTextView.Typeface = lightFont;

            titleTextView.SetTextColor(ColorConstants.FormText.GetColor());
            subtitleTextView.SetTextColor(ColorConstants.FormSemiTransparentText.GetColor());
            separatorView.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());

            // DelayBind creates the bindings once, when the holder first gets a data context.
            // Later items given to a recycled holder update through those same bindings.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormActionLineItemViewHolder, FormActionLineItemViewModel>();
                set.Bind(titleTextView).To(vm => vm.TitleText);
                set.Bind(subtitleTextView).To(vm => vm.SubtitleText);
                // Visibility follows SubtitleText through the converter registered as
                // VisibleOrGoneString, so whether the subtitle takes up space depends on that
                // converter's result.
                set.Bind(subtitleTextView).For(v => v.Visibility).To(vm => vm.SubtitleText).WithConversion("VisibleOrGoneString");
                set.Apply();
            });
        }
    }
}
