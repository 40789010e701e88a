/*
 * Marks a link in Android text so it can be clicked and drawn in link colour, but without an
 * underline.
 */
using Android.OS;
using Android.Text.Style;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;

namespace CustomerMobile.Droid.Views.Controls
{
    public class UrlSpanNoUnderline : URLSpan
    {
        public UrlSpanNoUnderline(string url) : base(url)
        {}

        public override void UpdateDrawState(Android.Text.TextPaint ds)
        {
            base.UpdateDrawState(ds);
            // Runs after the base call, which turns underlining on; clearing it earlier would be
            // undone.
            ds.UnderlineText = false;
        }
    }
}
