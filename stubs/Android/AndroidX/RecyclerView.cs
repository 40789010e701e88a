// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView) and AndroidX.ViewPager.Widget
// (Xamarin.AndroidX.ViewPager): list and pager views that keep their adapter and settings; nothing is laid out.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter() => _adapter;
        public virtual void SetAdapter(Adapter adapter) => _adapter = adapter;
        public void SetItemAnimator(ItemAnimator animator) { }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public void NotifyDataSetChanged() { }
            public void NotifyItemChanged(int position) { }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }
    }

    public class DefaultItemAnimator : RecyclerView.ItemAnimator
    {
    }

    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Left = 4;
        public const int Right = 8;

        public ItemTouchHelper(Callback callback) { }

        public void AttachToRecyclerView(RecyclerView recyclerView) { }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
        }

        public abstract class SimpleCallback : Callback
        {
            readonly int _dragDirs, _swipeDirs;

            protected SimpleCallback(int dragDirs, int swipeDirs) { _dragDirs = dragDirs; _swipeDirs = swipeDirs; }

            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => (_dragDirs << 16) | (_swipeDirs << 8);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
    }

    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;

        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        int _currentItem;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public PagerAdapter Adapter { get; set; }
        public int OffscreenPageLimit { get; set; } = 1;

        /// <summary>Moves to the page and tells the page-change listeners, as a settled swipe would.</summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_currentItem == item) return;
            _currentItem = item;
            foreach (var listener in _listeners.ToArray())
            {
                listener.OnPageSelected(item);
                listener.OnPageScrollStateChanged(ScrollStateIdle);
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { }

        public override bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public override bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnPageChangeListener
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
            void OnPageScrollStateChanged(int state);
        }

        public interface IPageTransformer
        {
            void TransformPage(View page, float position);
        }

        public class SimpleOnPageChangeListener : Java.Lang.Object, IOnPageChangeListener
        {
            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
            public virtual void OnPageScrollStateChanged(int state) { }
        }
    }
}
