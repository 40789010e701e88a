// Stand-in for the rest of Android.Widget (Mono.Android): ImageView, the layouts and their LayoutParams, ScrollView,
// ProgressBar/SeekBar, NumberPicker, TableLayout and Toast (shown through ActivityThread.ShowToast).
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }

        /// <summary>Not in Android: the resource id last given to SetImageResource (0 if none).</summary>
        public int ImageResourceId { get; private set; }

        public void SetImageResource(int resId) { ImageResourceId = resId; Drawable = Resources.GetDrawable(resId); }
        public void SetImageBitmap(Bitmap bm) { ImageResourceId = 0; Drawable = bm != null ? new BitmapDrawable(bm) : null; }
        /// <summary>
        /// The scale type and the color filter are both ignored here, whereas Android applies them
        /// when it draws the image.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }
        public void SetColorFilter(Color color) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType() { }
            public static ScaleType Center { get; } = new ScaleType();
            public static ScaleType FitCenter { get; } = new ScaleType();
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public const int Vertical = 1;

        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
            => Orientation == Orientation.Horizontal
                ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        Above = 2,
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterHorizontal = 14,
        CenterVertical = 15,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// Rules are not kept, so no child is placed by them as it would be in Android's
            /// RelativeLayout.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
            public void AddRule(LayoutRules verb, int subject) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Neither method scrolls: FullScroll gives true at once and SmoothScrollTo does nothing,
        /// whereas Android moves the content.
        /// </summary>
        public bool FullScroll(FocusSearchDirection direction) => true;
        public void SmoothScrollTo(int x, int y) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Progress is not clamped here, and neither is SeekBar's, whereas Android's ProgressBar
        /// keeps it between its min and max.
        /// </summary>
        public virtual int Progress { get; set; }
        public bool Indeterminate { get; set; }
        public void SetProgress(int progress, bool animate) => Progress = progress;
    }

    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class SeekBar : AbsSeekBar
    {
        int _progress;

        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override int Progress
        {
            get => _progress;
            set
            {
                if (_progress == value) return;
                _progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, value, false));
            }
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected NumberPicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public interface IOnValueChangeListener
        {
            void OnValueChange(NumberPicker picker, int oldVal, int newVal);
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        Toast(string text) { Text = text; }

        /// <summary>Not in Android: the toast's text.</summary>
        public string Text { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));

        /// <summary>
        /// Nothing is drawn: the text goes to ActivityThread.ShowToast, and when that is null the
        /// toast is dropped. The duration given to MakeText plays no part.
        /// </summary>
        public void Show() => ActivityThread.ShowToast?.Invoke(Text);
    }
}

namespace Android.Widget
{
    /// <summary>
    /// Unlike Android's ListView, this one has no adapter, and item clicks come only from
    /// PerformItemClick.
    /// </summary>
    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new AdapterView.ItemClickEventArgs(this, view, position, id));
            return true;
        }
    }

    public static class AdapterView
    {
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(ViewGroup parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public ViewGroup Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }
}
