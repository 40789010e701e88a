/*
 * NumberPicker subclass with the five standard constructors, including the JNI one used to wrap an
 * existing Java peer. Each of its three AddView overloads forwards to the base picker unchanged.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace CustomerMobile.Droid.Views.Controls
{
    public class CustomNumberPicker : NumberPicker
    {
        public CustomNumberPicker(Context context) : base(context) { }

        public CustomNumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomNumberPicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public CustomNumberPicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public CustomNumberPicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Single-child overload: no index or layout parameters, passed straight to the base.
        /// </summary>
        public override void AddView(global::Android.Views.View child)
        {
            base.AddView(child);
        }
        public override void AddView(global::Android.Views.View child, int index, ViewGroup.LayoutParams layoutParams)
        {
            base.AddView(child, index, layoutParams);
        }
        public override void AddView(global::Android.Views.View child, ViewGroup.LayoutParams layoutParams)
        {
            base.AddView(child, layoutParams);
        }
    }
}
