/*
 * Sets the top padding of a Material TextInputEditText to 6 dp while it is focused or holds text,
 * and to 0 when it is unfocused and empty. The first method also shows or hides the soft keyboard
 * and fits a focus-change handler; the extension method only adjusts the padding.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Google.Android.Material.TextField;

namespace CustomerMobile.Droid.Helpers
{
    public static class FloatingPlaceholderTextFieldHelper
    {
        public static void AdjustTextInputEditTextPositionManually(Object sender, View.FocusChangeEventArgs e = null)
        {
            InputMethodManager imm = (InputMethodManager)Setup.Context.GetSystemService(Context.InputMethodService);
            var editText = sender as TextInputEditText;
            // A null event means a direct call and is treated like gaining focus. sender must be a
            // TextInputEditText, or editText is null.
            if (e == null || e.HasFocus || !string.IsNullOrEmpty(editText.Text))
            {
                imm.ShowSoftInput(editText, ShowFlags.Implicit);
                // 6 dp is converted to pixels and truncated; for example, a density of 2.625 gives
                // 15 px.
                editText.SetPadding(editText.PaddingLeft, (int)(6 * Setup.Context.Resources.DisplayMetrics.Density), editText.PaddingRight, editText.PaddingBottom);
            }
            else
            {
                if (editText.Text == null || editText.Text.Length <= 0)
                {
                    imm.HideSoftInputFromWindow(editText.WindowToken, 0);
                    editText.SetPadding(editText.PaddingLeft, 0, editText.PaddingRight, editText.PaddingBottom);
                }
            }
        }

        public static void AdjustTextInputEditTextPositionManually(this TextInputEditText editText)
        {
            if (editText.IsFocused || !string.IsNullOrEmpty(editText.Text))
            {
                editText.SetPadding(editText.PaddingLeft, (int)(6 * Setup.Context.Resources.DisplayMetrics.Density), editText.PaddingRight, editText.PaddingBottom);
            }
            else
            {
                editText.SetPadding(editText.PaddingLeft, 0, editText.PaddingRight, editText.PaddingBottom);
            }
        }
    }
}
