// Stand-in for Android.Views.ViewGroup and its LayoutParams / MarginLayoutParams (Mono.Android): keeps the children
// added to it, takes a removed view off the screen (added or found by id) and generates the layout parameters of its kind.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IViewManager
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }

    public abstract class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal IReadOnlyList<View> Children => _children;

        public int ChildCount => _children.Count;

        public virtual void AddView(View child) => AddView(child, -1, child.LayoutParameters);

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            // A child that already has a parent is moved here from that parent; Android throws
            // IllegalStateException instead.
            if (child.Parent is ViewGroup old) old._children.Remove(child);
            if (index < 0 || index > _children.Count) _children.Add(child);
            else _children.Insert(index, child);
            child.Parent = this;
            if (@params != null) child.LayoutParameters = @params;
        }

        public virtual void RemoveView(View view)
        {
            if (view != null && (_children.Remove(view) || RemoveFound(view))) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children) child.Parent = null;
            _children.Clear();
        }

        /// <summary>
        /// These are MarginLayoutParams here, while Android's default is a plain LayoutParams of
        /// WrapContent by WrapContent.
        /// </summary>
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal LayoutParams GenerateLayoutParamsFor() => GenerateDefaultLayoutParams();

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom;
            }
        }
    }
}
