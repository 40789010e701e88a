/*
 * A ViewPager whose swiping can be switched off. Both touch overrides return false without
 * consulting the base pager whenever IsPagingEnabled is false, so drags are neither taken from
 * child views nor used to change pages.
 */
namespace CustomerMobile.Droid.Views.Controls
{
    using System;
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using AndroidX.ViewPager.Widget;

    public class BillInspectorViewPager : ViewPager
    {
        /// <summary>
        /// Defaults to false, so paging stays off until a caller sets this to true.
        /// </summary>
        public bool IsPagingEnabled { get; set; }

        public BillInspectorViewPager(Context context) : base(context)
        {
        }

        public BillInspectorViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BillInspectorViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // The && short-circuits, so the base pager never sees the event while paging is
            // disabled.
            return this.IsPagingEnabled && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return this.IsPagingEnabled && base.OnTouchEvent(e);
        }
    }
}
