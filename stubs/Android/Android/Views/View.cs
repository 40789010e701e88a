// Stand-in for Android.Views.View (Mono.Android): keeps the state the code sets (visibility, alpha, text colors are on
// subclasses, layout parameters, translation, tag...), raises its events, and finds child views by id, creating a child
// on first use (the type the layout names for that id if it fits, else the requested type) and keeping it per id.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        static int _lastGeneratedId = 0x00FFFFFF;

        readonly Dictionary<int, View> _found = new Dictionary<int, View>();
        ViewGroup.LayoutParams _layoutParameters;
        ViewTreeObserver _viewTreeObserver;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Resources Resources => Context?.Resources ?? Resources.Instance;
        public virtual int Id { get; set; } = NoId;
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public float Alpha { get; set; } = 1f;
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; }
        public virtual bool Selected { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public bool ClipToOutline { get; set; }
        public ViewOutlineProvider OutlineProvider { get; set; } = ViewOutlineProvider.Background;
        public string ContentDescription { get; set; }
        Drawable _background;

        /// <summary>The background; a view whose layout gives it none here has a plain transparent one.</summary>
        public Drawable Background
        {
            get => _background ??= new ColorDrawable(Color.Transparent);
            set => _background = value;
        }
        public Android.Views.Animations.Animation Animation { get; set; }
        public IViewParent Parent { get; internal set; }
        public IBinder WindowToken => null;
        public bool HasFocus { get; private set; }
        public bool IsFocused => HasFocus;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        /// <summary>There is no layout pass: the width is the measured or laid-out one, else a phone's width.</summary>
        public int Width => (MeasuredWidth > 0 ? MeasuredWidth : _layoutParameters?.Width > 0 ? _layoutParameters.Width : Resources.DisplayMetrics.WidthPixels);

        /// <summary>There is no layout pass: the height is the measured or laid-out one, else a nominal row height.</summary>
        public int Height => (MeasuredHeight > 0 ? MeasuredHeight : _layoutParameters?.Height > 0 ? _layoutParameters.Height : 160);

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParameters ??= (Parent as ViewGroup)?.GenerateLayoutParamsFor() ?? new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            set => _layoutParameters = value;
        }

        public ViewTreeObserver ViewTreeObserver => _viewTreeObserver ??= new ViewTreeObserver();

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        IOnClickListener _onClickListener;

        public void SetOnClickListener(IOnClickListener l) { _onClickListener = l; Clickable = true; }

        public virtual bool PerformClick()
        {
            if (Click == null && _onClickListener == null) return false;
            _onClickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public bool CallOnClick() => PerformClick();

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public bool RequestFocus()
        {
            if (!HasFocus) { HasFocus = true; FocusChange?.Invoke(this, new FocusChangeEventArgs(true)); }
            return true;
        }

        public virtual void ClearFocus()
        {
            if (HasFocus) { HasFocus = false; FocusChange?.Invoke(this, new FocusChangeEventArgs(false)); }
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
        }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resid) => Background = Resources.GetDrawable(resid);
        public void SetWillNotDraw(bool willNotDraw) { }

        /// <summary>Runs the action at once (there is one thread for the UI here).</summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }

        public virtual void Invalidate() { }
        public virtual void RequestLayout() { }
        public float GetY() => TranslationY;

        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }

        /// <summary>Runs the animation to its end at once (there is no frame clock here) and keeps it as Animation.</summary>
        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.RunToEnd();
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _lastGeneratedId);

        public View FindViewById(int id) => FindViewById<View>(id);

        public T FindViewById<T>(int id) where T : View
        {
            var found = FindExisting(id);
            if (found is T typed) return typed;
            var created = LayoutInflater.CreateChild<T>(this, id);
            _found[id] = created;
            return created;
        }

        internal View FindExisting(int id)
        {
            if (id == Id && id != NoId) return this;
            if (_found.TryGetValue(id, out var view)) return view;
            var children = this is ViewGroup group ? group.Children.Concat(_found.Values) : _found.Values;
            foreach (var child in children.ToList())
            {
                var match = child.FindExisting(id);
                if (match != null) return match;
            }
            return null;
        }

        /// <summary>Takes a view found in this one by id off it, with the views found here that its layout nests in it: they
        /// go with it, as on Android (ViewGroup.RemoveView).</summary>
        internal bool RemoveFound(View view)
        {
            if (!_found.ContainsValue(view)) return false;
            foreach (var (id, found) in _found.ToList())
            {
                if (found == view) _found.Remove(id);
                else if (view.LayoutElement != null && found.LayoutElement?.Ancestors().Contains(view.LayoutElement) == true)
                {
                    _found.Remove(id);
                    view._found[id] = found;
                    found.Parent = view as IViewParent;
                }
            }
            return true;
        }

        /// <summary>Whether the view is on display: it is visible, and so are the views around it, those that its layout
        /// nests it in included (a view found by id hangs on the view it was found in).</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent as View)?.IsShown != false && !HiddenByLayout();

        bool HiddenByLayout()
        {
            if (LayoutElement == null || Parent is not View container) return false;
            var below = LayoutElement;
            for (var element = LayoutElement.Parent; element != null && element != container.LayoutElement; below = element, element = element.Parent)
            {
                var name = ((string)element.Attribute(System.Xml.Linq.XName.Get("id", "http://schemas.android.com/apk/res/android")))?.Split('/').Last();
                var ancestor = name == null ? null : container.FindExisting(ResourceTable.IdOf("id", name));
                if (ancestor != null && ancestor != this && (ancestor.Visibility != ViewStates.Visible || ancestor.HidesChild(below))) return true;
            }
            return false;
        }

        /// <summary>Whether this view keeps the child that its layout nests in it (element) off the screen.</summary>
        internal virtual bool HidesChild(System.Xml.Linq.XElement element) => false;

        /// <summary>Not in Android: the views inside this one (its children and the views found in it by id), for the runner,
        /// in the order that its layout places them (views added by code after them, in the order they were added).</summary>
        public IEnumerable<View> ViewsInside
        {
            get
            {
                var inside = (this is ViewGroup group ? group.Children : Enumerable.Empty<View>()).Concat(_found.Values).Distinct().ToList();
                var layout = LayoutElement?.AncestorsAndSelf().Last();
                if (layout == null) return inside;
                var order = layout.DescendantsAndSelf().Select((element, i) => (element, i)).ToDictionary(p => p.element, p => p.i);
                return inside.OrderBy(v => v.LayoutElement != null && order.TryGetValue(v.LayoutElement, out var i) ? i : int.MaxValue).ToList();
            }
        }

        /// <summary>The layout this view was inflated from (its root element), used to type the children found by id.</summary>
        internal System.Xml.Linq.XElement LayoutElement { get; set; }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public static class MeasureSpec
        {
            const int ModeMask = unchecked((int)0xC0000000);
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | (int)mode;
        }
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Top = 48,
        Bottom = 80,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        CenterHorizontal = 1,
        Center = 17,
        Start = 8388611,
        End = 8388613,
        FillHorizontal = 7,
        FillVertical = 112,
    }

    public class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new ViewOutlineProvider();
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; private set; }
    }

    // Stand-in for android.view.ViewTreeObserver: keeps the global-layout listeners. A listener added is called by the
    // layout pass that follows, on the main thread after what it is doing (one pass per listener added).
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly List<IOnGlobalLayoutListener> _globalLayout = new List<IOnGlobalLayoutListener>();

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _globalLayout.Add(listener);
            Android.App.ActivityThread.Post(() =>
            {
                if (_globalLayout.Contains(listener)) listener.OnGlobalLayout();
            });
        }
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => _globalLayout.Remove(victim);
        public void AddOnScrollChangedListener(IOnScrollChangedListener listener) { }

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }

        public interface IOnScrollChangedListener
        {
            void OnScrollChanged();
        }
    }

    // Stand-in for android.view.ViewPropertyAnimator: the end values are applied at once on Start.
    public sealed class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;
        readonly List<Action<View>> _changes = new List<Action<View>>();

        internal ViewPropertyAnimator(View view) { _view = view; }

        public ViewPropertyAnimator Alpha(float value) { _changes.Add(v => v.Alpha = value); return this; }
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetStartDelay(long startDelay) => this;

        public void Start()
        {
            foreach (var change in _changes) change(_view);
        }
    }
}
