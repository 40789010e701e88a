/*
 * Renders an HTML string into a TextView and reroutes every link, so a tap runs an MvvmCross
 * command with the link's URL instead of the default URL handling. The link color is set
 * explicitly.
 */
using System;

using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Views.Controls;

using MvvmCross.Commands;

using Org.Xml.Sax;

namespace CustomerMobile.Droid.Helpers
{
    public static class HtmlTextViewHelper
    {
        public static void SetHtmlString(this TextView textView, string htmlBody, IMvxCommand linkAction, Color htmlTextColor)
        {
            textView.SetLinkTextColor(htmlTextColor);

            SpannableString spannable;
            // From API 24 the FromHtml overload that takes flags is used; older versions have only
            // the single-argument overload.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                spannable = new SpannableString(Html.FromHtml(htmlBody, FromHtmlOptions.ModeLegacy));
            }
            else
            {
                spannable = new SpannableString(Html.FromHtml(htmlBody));
            }

            var spans = spannable.GetSpans(0, spannable.Length(), Java.Lang.Class.FromType(typeof(Android.Text.Style.URLSpan)));
            foreach (Android.Text.Style.URLSpan span in spans)
            {
                // Start and end are read before RemoveSpan, because a removed span no longer
                // reports its range.
                int start = spannable.GetSpanStart(span);
                int end = spannable.GetSpanEnd(span);
                spannable.RemoveSpan(span);
                var spanClickableSpan = new CustomClickableSpan()
                {
                    Action = new MvxCommand(() => {
                        // Each closure captures its own span, so a tap passes that link's URL. A
                        // null linkAction makes taps do nothing.
                        linkAction?.Execute(span.URL);
                    })
                };
                spannable.SetSpan(spanClickableSpan, start, end, SpanTypes.ExclusiveExclusive);
            }

            textView.SetText(spannable, TextView.BufferType.Spannable);
            textView.MovementMethod = new LinkMovementMethod();
        }

        public static void SetHtmlString(this TextView textView, string htmlBody, IMvxCommand linkAction = null, Color? textColor = null, Color? defaultTextColor = null)
        {
            // The color falls back from textColor to defaultTextColor and then to the converted
            // default highlight constant.
            SetHtmlString(textView, htmlBody, linkAction, textColor ?? defaultTextColor ?? CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
        }
    }
}
