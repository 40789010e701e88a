/*
 * Makes every occurrence of the given phrases inside a text tappable, with each span running its
 * paired MvvmCross command, and then puts the text on a TextView.
 */
using System;

using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;

using CustomerMobile.Droid.Views.Controls;

using MvvmCross.Commands;

namespace CustomerMobile.Droid.Helpers
{
    public class ClickableSpanHelper
    {
        public static void SetClickableSpan(TextView textView, string body, string linkText, IMvxCommand linkAction)
        {
            SetClickableSpans(textView, body, new string[] { linkText }, new IMvxCommand[] { linkAction });
        }

        public static void SetClickableSpans(TextView textView, string body, string[] linkTexts, IMvxCommand[] linkActions)
        {
            var span = new SpannableString(body);
            
            // linkTexts and linkActions are paired by index, so linkActions needs at least as many
            // entries as linkTexts.
            for(int i = 0; i < linkTexts.Length; i++)
            {
                var linkText = linkTexts[i];
                var linkAction = linkActions[i];

                var startOfLinkText = body.IndexOf(linkText);
                while (startOfLinkText >= 0)
                {
                    var myCustomSpan = new CustomClickableSpan() { Action = linkAction };
                    span.SetSpan(myCustomSpan, startOfLinkText, startOfLinkText + linkText.Length, SpanTypes.ExclusiveExclusive);
                    // The next search starts one character past the last match, so overlapping
                    // hits are spanned too: "aa" in "aaa" gets spans at 0 and 1.
                    startOfLinkText = body.IndexOf(linkText, startOfLinkText + 1);
                }
            }
            textView.TextFormatted = span;
            // Without LinkMovementMethod, taps are not routed to the clickable spans.
            textView.MovementMethod = new LinkMovementMethod();
        }
    }
}
