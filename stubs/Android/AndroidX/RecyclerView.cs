// Stand-in for AndroidX.RecyclerView.Widget (Xamarin.AndroidX.RecyclerView) and AndroidX.ViewPager.Widget
// (Xamarin.AndroidX.ViewPager): a list lays out a view holder for each of its adapter's items; a pager instantiates
// its adapter's pages.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        Adapter _adapter;
        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        bool _layoutPosted;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool HasFixedSize { get; set; }

        /// <summary>Not in AndroidX: the ItemTouchHelper attached to this list, if any, for the runner.</summary>
        public ItemTouchHelper TouchHelper { get; internal set; }

        /// <summary>Not in AndroidX: the view holders laid out, one per item, in order.</summary>
        public IReadOnlyList<ViewHolder> ViewHolders => _holders.ToList();

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Attached.Remove(this);
            foreach (var holder in _holders) _adapter?.OnViewRecycled(holder);
            _holders.Clear();
            RemoveAllViews();
            _adapter = adapter;
            _adapter?.Attached.Add(this);
            RequestLayout();
        }

        public void SetItemAnimator(ItemAnimator animator) { }

        /// <summary>Lays the items out on the main thread after what it is doing, as the next frame would.</summary>
        public override void RequestLayout()
        {
            if (_layoutPosted) return;
            _layoutPosted = true;
            Android.App.ActivityThread.Post(LayOut);
        }

        // There is no scrolling here: every item gets a view holder (of its view type, reused where the type matches) and is bound.
        void LayOut()
        {
            _layoutPosted = false;
            if (_adapter == null) return;
            var count = _adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var type = _adapter.GetItemViewType(position);
                var holder = position < _holders.Count && _holders[position].ItemViewType == type ? _holders[position] : null;
                if (holder == null)
                {
                    holder = _adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    if (position < _holders.Count)
                    {
                        _adapter.OnViewRecycled(_holders[position]);
                        _holders[position] = holder;
                    }
                    else _holders.Add(holder);
                }
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
            }
            while (_holders.Count > count)
            {
                _adapter.OnViewRecycled(_holders[^1]);
                _holders.RemoveAt(_holders.Count - 1);
            }
            RemoveAllViews();
            foreach (var holder in _holders) AddView(holder.ItemView);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Attached = new List<RecyclerView>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            public void NotifyDataSetChanged()
            {
                foreach (var view in Attached.ToList()) view.RequestLayout();
            }

            /// <summary>
            /// This rebinds every item, whereas AndroidX rebinds only the item at the given
            /// position.
            /// </summary>
            public void NotifyItemChanged(int position) => NotifyDataSetChanged();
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

        readonly Callback _callback;

        public ItemTouchHelper(Callback callback) { _callback = callback; }

        public void AttachToRecyclerView(RecyclerView recyclerView) { if (recyclerView != null) recyclerView.TouchHelper = this; }

        /// <summary>Not in AndroidX: a finger swipes the item sideways (Left or Right), for the runner; the callback is told
        /// if its swipe directions allow it. Gives whether it did.</summary>
        public bool Swipe(RecyclerView list, RecyclerView.ViewHolder holder, int direction)
        {
            if (((_callback.GetMovementFlags(list, holder) >> 8) & direction) == 0) return false;
            _callback.OnSwiped(holder, direction);
            return true;
        }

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

            /// <summary>
            /// The idle-state byte (bits 0 to 7) is left zero, whereas AndroidX's makeMovementFlags
            /// also puts the swipe and drag directions there. The swipe byte (bits 8 to 15) and the
            /// drag byte (bits 16 to 23) match AndroidX.
            /// </summary>
            public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) => (_dragDirs << 16) | (_swipeDirs << 8);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void FinishUpdate(ViewGroup container) { }
    }

    // Keeps its adapter and pages: the pages within OffscreenPageLimit of the current one are instantiated (the rest
    // when the pager moves near them); a new adapter destroys the old one's pages first.
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;

        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        readonly Dictionary<int, Java.Lang.Object> _pages = new Dictionary<int, Java.Lang.Object>();
        PagerAdapter _adapter;
        int _currentItem;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Not in AndroidX: the view of the page on display (a fragment page's view), for the runner.</summary>
        public View CurrentPageView => PageViewAt(_currentItem);

        /// <summary>Not in AndroidX: the view of a page, if it is instantiated.</summary>
        public View PageViewAt(int position) => _pages.TryGetValue(position, out var page) ? (page as AndroidX.Fragment.App.Fragment)?.View ?? page as View : null;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.StartUpdate(this);
                    foreach (var page in _pages) _adapter.DestroyItem(this, page.Key, page.Value);
                    _adapter.FinishUpdate(this);
                }
                _pages.Clear();
                _adapter = value;
                _currentItem = 0;
                Populate();
            }
        }

        /// <summary>
        /// Any value is kept, whereas AndroidX raises values below 1 to 1; here a limit of 0
        /// instantiates only the current page.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public int CurrentItem => _currentItem;

        void Populate()
        {
            if (_adapter == null) return;
            _adapter.StartUpdate(this);
            // Pages that fall outside the window are never destroyed here, whereas AndroidX's
            // ViewPager destroys them. For example, with limit 1, moving from page 0 to page 3
            // leaves pages 0 and 1 alive alongside pages 2, 3 and 4.
            for (var position = Math.Max(0, _currentItem - OffscreenPageLimit); position <= Math.Min(_adapter.Count - 1, _currentItem + OffscreenPageLimit); position++)
                if (!_pages.ContainsKey(position)) _pages[position] = _adapter.InstantiateItem(this, position);
            _adapter.FinishUpdate(this);
        }

        /// <summary>Moves to the page and tells the page-change listeners as a settled swipe does: scrolled onto it, selected, idle.</summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // An item out of range is ignored here, whereas AndroidX clamps it to the first or
            // last page. The smoothScroll flag plays no part.
            if (_currentItem == item || _adapter == null || item < 0 || item >= _adapter.Count) return;
            _currentItem = item;
            Populate();
            foreach (var listener in _listeners.ToArray())
                listener.OnPageScrolled(item, 0f, 0);
            foreach (var listener in _listeners.ToArray())
                listener.OnPageSelected(item);
            foreach (var listener in _listeners.ToArray())
                listener.OnPageScrollStateChanged(ScrollStateIdle);
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        /// <summary>
        /// The transformer is dropped and is never called for any page.
        /// </summary>
        public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { }

        /// <summary>
        /// Touches are never taken, so a swipe cannot change the page; only SetCurrentItem moves
        /// it.
        /// </summary>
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
