/*
 * Shows a form row in a RecyclerView with a checkbox and a label, styled with a light font and
 * form colors. Once bound to a FormCheckboxLabelViewModel, the checkbox follows IsChecked. The
 * label text goes through SpannableString, which makes LinkText a clickable span running
 * LinkAction.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Graphics;
using Android.App;
using Context = Android.Content.Context;

namespace CustomerMobile.Droid.Views.Form
{
	public class FormCheckboxLabelViewHolder : MvxRecyclerViewHolder
	{
		readonly TextView _textView;

		public string LinkText { get; set; }
		public IMvxCommand LinkAction { get; set; }

		public string SpannableString
		{
			get => _textView.Text;
			// The setter reads LinkText and LinkAction at the moment the text is assigned. If
			// LinkText is null, empty or whitespace, the value is shown as plain text with no
			// link.
			set
			{
				if (!string.IsNullOrWhiteSpace(LinkText))
				{
					ClickableSpanHelper.SetClickableSpan(_textView, value, LinkText, LinkAction);
				}
				else
				{
					_textView.Text = value;
				}
			}
		}

		public FormCheckboxLabelViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
		{
			_textView = view.FindViewById<TextView>(Resource.Id.itemFormTextView);
			var checkbox = view.FindViewById<CheckBox>(Resource.Id.itemFormCheckbox);
			var layout = view.FindViewById<LinearLayout>(Resource.Id.itemFormLabelCheckboxLayout);

			var font = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
			_textView.Typeface = font;
			_textView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
			layout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));

			// DelayBind holds these bindings back until the holder gets a data context.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<FormCheckboxLabelViewHolder, FormCheckboxLabelViewModel>();
				set.Bind(checkbox).For(v => v.Checked).To(vm => vm.IsChecked);

				// These come before the Text binding because the SpannableString setter reads both
				// values.
				set.Bind(this).For(v => v.LinkText).To(vm => vm.LinkText);
				set.Bind(this).For(v => v.LinkAction).To(vm => vm.LinkAction);

				set.Bind(this).For(v => v.SpannableString).To(vm => vm.Text);

				set.Apply();

			});
		}
	}
}
