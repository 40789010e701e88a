/*
 * Binds one feedback text box in a recycler list row to FeedbackText on its
 * FormFeedbackInputViewModel, and styles the box and its separator line when the holder is built.
 * The constructor looks up the views, attaches the focus handler and applies font and colours at
 * once. The text binding is queued with DelayBind and runs only once the row's data context is
 * available.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
	public class FormFeedbackInputViewHolder : MvxRecyclerViewHolder
	{
		private TextInputEditText _feedbackEntryEditText;

		public FormFeedbackInputViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
		{
			_feedbackEntryEditText = view.FindViewById<TextInputEditText>(Resource.Id.feedback_entry_edittext);
			View separator = view.FindViewById<View>(Resource.Id.form_separator);

			// When the box loses focus, the soft keyboard is hidden using the box's window token,
			// so it does not stay open after the user moves away.
			_feedbackEntryEditText.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				if(!e.HasFocus)
				{
					InputMethodManager imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
					imm.HideSoftInputFromWindow(_feedbackEntryEditText.WindowToken, 0);
				}
			};

			Typeface typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
			_feedbackEntryEditText.Typeface = typeface;
			_feedbackEntryEditText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormValueText));

			separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<FormFeedbackInputViewHolder, FormFeedbackInputViewModel>();

				set.Bind(_feedbackEntryEditText).To(vm => vm.FeedbackText);

				set.Apply();
			});
		}
	}
}
