/*
 * RecyclerView row holder for a read-only title and value pair. It looks up the two text views and
 * the divider, gives the title the light font and the value the regular font, and colors each from
 * form color constants. Once the data context is set, it binds them to TitleText and ValueText.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.Views;

using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;

using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormLineItemViewHolder : MvxRecyclerViewHolder
    {
		public FormLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
			var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			var valueTextView = view.FindViewById<TextView>(Resource.Id.valueTextView);
			var divideView = view.FindViewById<View>(Resource.Id.divideView);

			var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = lightFont;

			var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            valueTextView.Typeface = regularFont;

			titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
			valueTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormValueText));

			divideView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

			// Bindings wait for the data context; until then the views keep whatever text the
			// layout gave them.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<FormLineItemViewHolder, FormLineItemViewModel>();
				set.Bind(titleTextView).To(vm => vm.TitleText);
				set.Bind(valueTextView).To(vm => vm.ValueText);
				set.Apply();
			});
		}
	}
}
