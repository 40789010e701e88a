/*
 * Sets up one amount-entry row of a RecyclerView form. The constructor finds the text field, its
 * floating-hint layout and the separator, applies fonts and colours, and waits to bind until a
 * FormFloatingPlaceholderAmountEntryViewModel arrives. EntryValue is bound twice: once to the edit
 * text for the text itself, and once to EditTextValue, whose setter only re-runs the manual
 * position adjustment.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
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
    public class FormFloatingPlaceholderAmountEntryViewHolder : MvxRecyclerViewHolder
    {
        TextInputEditText _editText;

        /// <summary>
        /// Acts as a binding hook rather than storage. Reads return the live field text, and writes
        /// do not keep the value because the edit text binding already delivers it.
        /// </summary>
        public string EditTextValue
        {
            get => _editText.Text;
            set
            {
                // A null or empty value skips the adjustment. For "12.50", Count() is 5, so the
                // field is positioned again.
                if (value != null && value.Count() > 0)
                {
                    _editText.AdjustTextInputEditTextPositionManually();
                }
            }
        }

        public FormFloatingPlaceholderAmountEntryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _editText = view.FindViewById<TextInputEditText>(Resource.Id.textField_edit_text);
            var textInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.textField_input_layout);

            var separator = view.FindViewById<View>(Resource.Id.textField_separator);

            // The hint switches between its positions with no animation.
            textInputLayout.HintAnimationEnabled = false;

            var text_input_layout_font = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            textInputLayout.Typeface = text_input_layout_font;

            var edit_text_font = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _editText.Typeface = edit_text_font;
            _editText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            // Makes the first adjustment while the field is still empty, before any bound value
            // arrives.
            _editText.AdjustTextInputEditTextPositionManually();

            // The bindings are built only once a data context is set. Apply comes last because the
            // set's bindings take effect only when it runs.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormFloatingPlaceholderAmountEntryViewHolder, FormFloatingPlaceholderAmountEntryViewModel>();

                set.Bind(_editText).To(vm => vm.EntryValue);
                set.Bind(_editText).For(v => v.Enabled).To(vm => vm.IsEditable);
                set.Bind(textInputLayout).For(v => v.Hint).To(vm => vm.Placeholder);
                set.Bind(this).For(v => v.EditTextValue).To(vm => vm.EntryValue);
                set.Apply();
            });
        }
    }
}
