/*
 * Builds the row for a label-and-value line item in a form list. The title gets the light font and
 * the semi-transparent colour, and the value gets the regular font and the value colour. Both
 * texts bind to FormTextSubTextLineItemViewModel once the holder gets a data context.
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
    public class FormTextSubTextLineItemViewHolder : MvxRecyclerViewHolder
    {
        public FormTextSubTextLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var titleTextView = (TextView)view.FindViewById(Resource.Id.text_title);
            var valueTextView = (TextView)view.FindViewById(Resource.Id.text_value);
            var separatorView = view.FindViewById(Resource.Id.view_separator);

            var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = lightFont;

            // A second typeface is loaded here; this is the only one of these row holders that
            // uses the regular font.
            var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            valueTextView.Typeface = regularFont;

            // The emphasis is the reverse of the action row: here the title takes the
            // semi-transparent colour and the value takes FormValueText.
            titleTextView.SetTextColor(ColorConstants.FormSemiTransparentText.GetColor());
            valueTextView.SetTextColor(ColorConstants.FormValueText.GetColor());
            separatorView.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());

            this.DelayBind(() =>
            {
                // No visibility binding is set, so the view model never hides either text view,
                // even when TitleText or ValueText is empty.
                var set = this.CreateBindingSet<FormTextSubTextLineItemViewHolder, FormTextSubTextLineItemViewModel>();
                set.Bind(titleTextView).To(vm => vm.TitleText);
                set.Bind(valueTextView).To(vm => vm.ValueText);

                set.Apply();
            });
        }
    }
}
