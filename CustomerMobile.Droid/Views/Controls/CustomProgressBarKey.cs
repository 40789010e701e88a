/*
 * Legend entry for a progress bar: a coloured swatch next to a label. It is built entirely in the
 * constructor from inflated layout, and nothing can be changed afterwards.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Controls
{
    internal class CustomProgressBarKey : LinearLayout
    {
        public CustomProgressBarKey(Context context, string keyText, Color keyColor) : base(context)
        {
            // Inflating with this as the root attaches the layout as children, so the FindViewById
            // calls below search them.
            LayoutInflater.From(context).Inflate(Resource.Layout.control_custom_progress_bar_key, this);

            TextView keyTextView = FindViewById<TextView>(Resource.Id.key_text);
            Android.Views.View keyBackground = FindViewById<Android.Views.View>(Resource.Id.key_background);
            Typeface regularFont = Typeface.CreateFromAsset(context.Assets, FontHelper.RegularFontFile);
            Color managePlanTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            keyTextView.Typeface = regularFont;
            keyTextView.SetTextColor(managePlanTextColor);
            keyTextView.Text = keyText;

            // SrcIn keeps the shape of the swatch's background drawable and replaces its colour
            // with keyColor.
            keyBackground.Background.SetColorFilter(keyColor, PorterDuff.Mode.SrcIn);
        }
    }
}
