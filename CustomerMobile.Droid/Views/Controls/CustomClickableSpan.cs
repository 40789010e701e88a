/*
 * Clickable text span that runs an optional MVVM command on tap and draws in the highlight colour
 * with no underline, replacing the base draw state rather than adding to it.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Views.Controls
{
    public class CustomClickableSpan : ClickableSpan
    {
        public IMvxCommand Action;

        public override void OnClick(View widget)
        {
            Action?.Execute();
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ds.UnderlineText = false;
            ds.Color = CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor);
        }
    }
}
