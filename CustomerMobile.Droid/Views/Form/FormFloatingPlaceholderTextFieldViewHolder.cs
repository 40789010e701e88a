/*
 * Drives one text-field row of a RecyclerView form and shows one of two placeholders from its
 * FormFloatingPlaceholderTextFieldViewModel: the floating one when the field has focus or holds
 * text, and the lowered one otherwise. The hint is not bound. UpdatePlaceholder sets it, and is
 * called from the focus-change handler and from the EditTextValue setter whenever the bound Text
 * changes. IsLastCellBeforeCheckboxCell is bound to IsLastRow, which controls the separator and
 * the bottom margin.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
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
    public class FormFloatingPlaceholderTextFieldViewHolder : MvxRecyclerViewHolder
    {
        private TextInputLayout _textInputLayout;
        private TextInputEditText _editText;
        private View _separator;
        private bool _isLastRow;

        /// <summary>
        /// True marks the row just before the checkbox cell. Only then is the separator shown and
        /// the input layout given a bottom margin.
        /// </summary>
        public bool IsLastRow
        {
            get => _isLastRow;
            set
            {
                _isLastRow = value;
                if (IsLastRow)
                {
                    var layoutParam = _textInputLayout.LayoutParameters as LinearLayout.LayoutParams;
                    // Converts 15dp to pixels with the screen density. For example, a density of 2
                    // gives a 30 pixel margin.
                    layoutParam.BottomMargin = (int)(15 * Setup.Context.Resources.DisplayMetrics.Density);
                }
                _separator.Visibility = IsLastRow ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Writes only trigger the repositioning and the choice of placeholder. The text itself
        /// arrives through the edit text binding.
        /// </summary>
        public string EditTextValue
        {
            get => _editText.Text;
            set
            {
                AdjustTextFields();
            }
        }
        public FormFloatingPlaceholderTextFieldViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _editText = view.FindViewById<TextInputEditText>(Resource.Id.textField_edit_text);
            _textInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.textField_input_layout);
            _separator = view.FindViewById<View>(Resource.Id.textField_separator);
            var font = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _editText.Typeface = font;
            _textInputLayout.Typeface = font;
            _editText.FocusChange += AdjustPlaceholderBinding;

            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            _textInputLayout.HintAnimationEnabled = false;
            this.DelayBind(() =>
            {
                MvxFluentBindingDescriptionSet<FormFloatingPlaceholderTextFieldViewHolder, FormFloatingPlaceholderTextFieldViewModel> set = this.CreateBindingSet<FormFloatingPlaceholderTextFieldViewHolder, FormFloatingPlaceholderTextFieldViewModel>();
                set.Bind(_editText).To(vm => vm.Text);
                set.Bind(_editText).For(v => v.Enabled).To(vm => vm.IsEditable);
                set.Bind(this).For(v => v.IsLastRow).To(vm => vm.IsLastCellBeforeCheckboxCell);
                set.Bind(this).For(v => v.EditTextValue).To(vm => vm.Text);
                set.Apply();
            });
        }

        /// <summary>
        /// Runs on every focus change. The shared helper repositions the field first, then the hint
        /// is chosen from the new focus state carried by the event.
        /// </summary>
        public void AdjustPlaceholderBinding(object sender, View.FocusChangeEventArgs e)
        {
            FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually(sender, e);
            UpdatePlaceholder(e.HasFocus, _editText);
        }

        private void AdjustTextFields()
        {
            _editText.AdjustTextInputEditTextPositionManually();
            // Passes false for focus, so only the field's actual focus and its text length decide
            // the placeholder.
            UpdatePlaceholder(false, _editText);
        }

        private void UpdatePlaceholder(bool hasFocus, TextInputEditText editText)
        {
            // Before binding there is no view model to read the placeholders from, so the hint is
            // left as it is.
            if (DataContext != null)
            {
                // Example: an unfocused, empty field gets LoweredPlaceholder. Typing one character
                // makes Count() 1, which switches it to FloatingPlaceholder.
                if (hasFocus || editText.IsFocused || editText.Text.Count() > 0)
                {
                    _textInputLayout.Hint = (DataContext as FormFloatingPlaceholderTextFieldViewModel).FloatingPlaceholder;
                }
                else
                {
                    _textInputLayout.Hint = (DataContext as FormFloatingPlaceholderTextFieldViewModel).LoweredPlaceholder;
                }
            }
        }
    }
}
