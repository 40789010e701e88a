// Stand-in for Google.Android.Material (Xamarin.Google.Android.Material): TabLayout (keeps its tabs, shown as views
// that select them when tapped, and the selected one, tells the listeners), TextInputEditText / TextInputLayout, FloatingActionButton.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> _tabs = new List<Tab>();
        readonly List<IOnTabSelectedListener> _listeners = new List<IOnTabSelectedListener>();
        Tab _selected;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabCount => _tabs.Count;
        public int SelectedTabPosition => _selected?.Position ?? -1;

        public Tab NewTab() => new Tab(this);

        // As on Android, each tab is a view in the layout (holding its custom view) that selects the tab when tapped.
        public void AddTab(Tab tab)
        {
            _tabs.Add(tab);
            var tabView = new LinearLayout(Context);
            if (tab.CustomView != null) tabView.AddView(tab.CustomView);
            tabView.Click += (sender, e) => tab.Select();
            AddView(tabView);
            if (_selected == null) SelectTab(tab);
        }

        // As on Android, the tabs and their views go, and none is selected; the listeners are not told.
        public void RemoveAllTabs()
        {
            _tabs.Clear();
            RemoveAllViews();
            _selected = null;
        }

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Add(listener);
        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => _listeners.Remove(listener);
        /// <summary>
        /// The color is ignored, while Material draws the selected tab's indicator in it.
        /// </summary>
        public void SetSelectedTabIndicatorColor(int color) { }
        /// <summary>
        /// This is always false, while Android's View answers from whether its content can still
        /// scroll that way.
        /// </summary>
        public bool CanScrollHorizontally(int direction) => false;

        internal int IndexOf(Tab tab) => _tabs.IndexOf(tab);

        internal void SelectTab(Tab tab)
        {
            var listeners = _listeners.ToArray();
            if (tab == _selected)
            {
                foreach (var listener in listeners) listener.OnTabReselected(tab);
                return;
            }
            var old = _selected;
            _selected = tab;
            if (old != null) foreach (var listener in listeners) listener.OnTabUnselected(old);
            foreach (var listener in listeners) listener.OnTabSelected(tab);
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout _parent;

            internal Tab(TabLayout parent) { _parent = parent; }

            public View CustomView { get; private set; }
            public string Text { get; set; }
            public int Position => _parent.IndexOf(this);
            public bool IsSelected => _parent._selected == this;

            public Tab SetCustomView(View view) { CustomView = view; return this; }
            /// <summary>
            /// The text is only kept, not shown in the tab's view as Material shows it.
            /// </summary>
            public Tab SetText(string text) { Text = text; return this; }
            public void Select() => _parent.SelectTab(this);
        }

        public interface IOnTabSelectedListener
        {
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
            void OnTabReselected(Tab tab);
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputEditText : global::AndroidX.AppCompat.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Hint { get; set; }
        public bool HintAnimationEnabled { get; set; } = true;
        public Typeface Typeface { get; set; }
        /// <summary>
        /// Setting an error here does not turn ErrorEnabled on, while Material enables the error
        /// when a non-empty one is set.
        /// </summary>
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context) { }
    }
}

namespace Android.Widget
{
    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
