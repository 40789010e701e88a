/*
 * Builds the row for a button-style line item in a form list. It finds the title and separator,
 * gives the title the light font and the form button colour, and binds only the title text to
 * FormButtonLineItemViewModel once a data context is set.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using Android.App;
using Android.Graphics;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormButtonLineItemViewHolder : MvxRecyclerViewHolder
    {
        public FormButtonLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            RelativeLayout containerLayout = (RelativeLayout)view.FindViewById(Resource.Id.container);
            var titleTextView = (TextView)view.FindViewById(Resource.Id.text_title);
            var separatorView = view.FindViewById(Resource.Id.view_separator);

            var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = lightFont;

            // Unlike the action and switch rows, the title takes ColorConstants.FormButton rather
            // than FormText. The separator keeps the shared form separator colour.
            titleTextView.SetTextColor(ColorConstants.FormButton.GetColor());
            separatorView.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormButtonLineItemViewHolder, FormButtonLineItemViewModel>();
                // Only the text is bound, so the font and colours set above stay the same for
                // every item this holder shows.
                set.Bind(titleTextView).To(vm => vm.TitleText);

                set.Apply();
            });
        }
    }
}
