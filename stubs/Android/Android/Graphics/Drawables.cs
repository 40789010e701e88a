// Stand-in for Android.Graphics.Drawables and Android.Graphics.Drawables.Shapes (Mono.Android): drawables keep their
// bounds, alpha and bitmap; drawing does nothing.

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        Rect _bounds = new Rect();

        protected Drawable() { }

        public Rect Bounds
        {
            get => _bounds;
            // The Rect is kept by reference and OnBoundsChange runs on every set, where Android
            // copies the values and calls onBoundsChange only when they change.
            set { _bounds = value ?? new Rect(); OnBoundsChange(_bounds); }
        }

        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public abstract int Opacity { get; }

        public abstract void Draw(Canvas canvas);
        public abstract void SetAlpha(int alpha);
        public abstract void SetColorFilter(ColorFilter colorFilter);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        protected virtual void OnBoundsChange(Rect bounds) { }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
        public override int Opacity => (int)Format.Translucent;
        public override void Draw(Canvas canvas) { }
        /// <summary>
        /// The alpha replaces the color's own, where Android scales the base color's alpha by it.
        /// </summary>
        public override void SetAlpha(int alpha) => Color = new Color(Color.R, Color.G, Color.B, (byte)alpha);
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        public override int Opacity => (int)Format.Translucent;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { }
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class NinePatchDrawable : Drawable
    {
        public NinePatchDrawable(Bitmap bitmap, byte[] chunk, Rect padding, string srcName) { }
        public override int Opacity => (int)Format.Translucent;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { }
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers) { }
        public override int Opacity => (int)Format.Translucent;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { }
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class TransitionDrawable : LayerDrawable
    {
        public TransitionDrawable(Drawable[] layers) : base(layers) { }
        public void StartTransition(int durationMillis) { }
    }

    public class AnimationDrawable : Drawable
    {
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
        public override int Opacity => (int)Format.Translucent;
        public override void Draw(Canvas canvas) { }
        public override void SetAlpha(int alpha) { }
        public override void SetColorFilter(ColorFilter colorFilter) { }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
        public void Resize(float width, float height) { }
        public abstract void Draw(Canvas canvas, Paint paint);
    }

    public class RectShape : Shape
    {
        public override void Draw(Canvas canvas, Paint paint) { }
    }
}
