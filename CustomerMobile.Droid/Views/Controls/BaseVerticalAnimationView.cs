/*
 * Base View that adds DrawingHeight, a pixel height that its subclasses read in OnDraw to size
 * vertical fills.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace CustomerMobile.Droid.Views.Controls
{
    public class BaseVerticalAnimationView : View
    {
        public float DrawingHeight { get; set; }

        public BaseVerticalAnimationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
