/*
 * RecyclerView row holder for an editable amount. It looks up the title, edit field and divider in
 * the row view and styles them with asset fonts and form colors. Once a data context arrives, it
 * binds the title to HeadingText. It binds both the edit field and its own EntryText property to
 * EntryValue, so each value change also runs the cursor-placement logic in EntryText.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;

using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormAmountEntryViewHolder : MvxRecyclerViewHolder
    {
        private TextInputEditText _amountEntryEditText;
        private string _entryText;

        /// <summary>
        /// Mirrors EntryValue only so its setter can move the cursor. If the cursor sits at
        /// position 0, it goes to the end of the new text; for "25" it lands at 2, and for null at
        /// 0. A cursor anywhere else is left where the user put it.
        /// </summary>
        public string EntryText
        {
            get => _entryText;
            set
            {
                _entryText = value;
                if (_amountEntryEditText.SelectionStart == 0)
                {
                    _amountEntryEditText.SetSelection(EntryText?.Length ?? 0);
                }
            }
        }

        public FormAmountEntryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
			var titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_amountEntryEditText = view.FindViewById<TextInputEditText>(Resource.Id.amountEntryEditText);
			var divideView = view.FindViewById<View>(Resource.Id.divideView);

			var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = lightFont;

			var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _amountEntryEditText.Typeface = regularFont;

			titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));
            _amountEntryEditText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

			divideView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

			// DelayBind postpones building the bindings until the holder receives its data
			// context, so the view model exists when the set is applied.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<FormAmountEntryViewHolder, FormAmountEntryViewModel>();
				set.Bind(titleTextView).To(vm => vm.HeadingText);
				set.Bind(_amountEntryEditText).To(vm => vm.EntryValue);
				set.Bind(this).For(c => c.EntryText).To(vm => vm.EntryValue);
				set.Apply();
			});
		}
	}
}
