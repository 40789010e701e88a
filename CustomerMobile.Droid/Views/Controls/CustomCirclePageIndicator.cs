/*
 * A CirclePageIndicator whose XML and style constructors clear the will-not-draw flag, so Android
 * runs its drawing code. The context-only constructor chains with no attributes and the
 * indicator's default style attribute.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Com.ViewPagerIndicator;

namespace CustomerMobile.Droid.Views.Controls
{
    public class CustomCirclePageIndicator : CirclePageIndicator
    {
        public CustomCirclePageIndicator(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// Used when wrapping an existing Java instance; this path does not call SetWillNotDraw.
        /// </summary>
        public CustomCirclePageIndicator(IntPtr intPtr, JniHandleOwnership jni) : base(intPtr, jni)
        {
        }

        public CustomCirclePageIndicator(Context context, IAttributeSet attrs) : this(context, attrs, Resource.Attribute.vpiCirclePageIndicatorStyle)
        {
        }

        public CustomCirclePageIndicator(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            SetWillNotDraw(false);
        }
    }
}
