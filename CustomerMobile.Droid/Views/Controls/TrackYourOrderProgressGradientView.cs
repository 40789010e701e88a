/*
 * Draws a two-colour vertical gradient for one segment of an order-progress track. The gradient
 * and the base content go to an offscreen bitmap, then a mask with a rounded rectangle is applied
 * so the ends of the track can be rounded. IsHead and IsTail decide whether this segment carries
 * the top or bottom rounded corners, and their setters redraw. The offscreen bitmap and the mask
 * are created again on every draw.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;



namespace CustomerMobile.Droid.Views.Controls
{
    public class TrackYourOrderProgressGradientView : View
    {

        #region Properties
        private Bitmap _maskBitmap;
        private Paint _paint;
        private Paint _maskPaint;

        private float _cornerRadius;

        private bool _isHead;
        /// <summary>
        /// The IsHead, IsTail and GradientColors setters invalidate, so a change shows without an
        /// extra call.
        /// </summary>
        public bool IsHead
        {
            get => _isHead;
            set
            {
                _isHead = value;
                Invalidate();
            }
        }
        private bool _isTail;
        public bool IsTail
        {
            get => _isTail;
            set
            {
                _isTail = value;
                Invalidate();
            }
        }
        

        /// <summary>
        /// Used to animate gradient height.
        /// </summary>
        public float GradientHeight { get; set; }
        /// <summary>
        /// When set, the fill height is GradientHeight instead of Height; neither of these two
        /// properties invalidates, so whoever animates them must request redraws.
        /// </summary>
        public bool IsAnimating { get; set; }
        private Color[] _gradientColors;
        public Color[] GradientColors
        {
            get => _gradientColors;
            set
            {
                _gradientColors = value;
                Invalidate();
            }
        }
        #endregion

        public TrackYourOrderProgressGradientView(Context context) : base(context)
        {
            CustomInit();
        }

        public TrackYourOrderProgressGradientView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CustomInit();
        }

        public TrackYourOrderProgressGradientView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            CustomInit();
        }

        public TrackYourOrderProgressGradientView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            CustomInit();
        }

        public TrackYourOrderProgressGradientView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            CustomInit();
        }

        void CustomInit()
        {
            var metrics = Context.Resources.DisplayMetrics;
            
            // 7.5 dp converted to pixels, for example 15 px at density 2.
            _cornerRadius = TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 7.5f, metrics);

            _paint = new Paint(PaintFlags.AntiAlias);
            _maskPaint = new Paint(PaintFlags.FilterBitmap | PaintFlags.AntiAlias);
            _maskPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));

            // A plain View skips OnDraw by default; this turns drawing on.
            SetWillNotDraw(false);
        }

        protected override void OnDraw(Canvas canvas)
        {
            
            // Sized to the canvas, not the view, and allocated on every draw.
            Bitmap output = Bitmap.CreateBitmap(canvas.Width, canvas.Height, Bitmap.Config.Argb8888);
            Canvas canvas2 = new Canvas(output);
            if (GradientColors != null && GradientColors.Length > 0)
            {
                float height = IsAnimating ? GradientHeight : Height;
                // Only the first two colours are used; the gradient is inset by the radius at any
                // end without a corner, for example from y 15 to 85 for a middle segment 100 tall
                // at density 2.
                LinearGradient gradient = new LinearGradient(0, IsHead ? 0 : 0 + _cornerRadius, Width, IsTail ? height : height - _cornerRadius, GradientColors[0], GradientColors[1], Shader.TileMode.Clamp);
                Android.Graphics.Paint p = new Android.Graphics.Paint();
                p.Dither = true;
                p.SetShader(gradient);
                canvas2.DrawRect(0, 0, Width, IsAnimating ? GradientHeight : Height, p);
            }

            // Base content goes into the offscreen bitmap so the mask also applies to it.
            base.OnDraw(canvas2);

            // The previous mask is recycled before a new one is built at the current size and
            // state.
            if (_maskBitmap != null && !_maskBitmap.IsRecycled)
            {
                _maskBitmap.Recycle();
            }
            _maskBitmap = null;
            _maskBitmap = CreateMask(canvas.Width, canvas.Height);

            // _maskPaint uses the Clear transfer mode set in CustomInit.
            canvas2.DrawBitmap(_maskBitmap, 0f, 0f, _maskPaint);

            canvas.DrawBitmap(output, 0f, 0f, _paint);
        }

        private Bitmap CreateMask(int width, int height)
        {
            // Alpha8 stores only coverage, which is all a mask needs.
            Bitmap mask = Bitmap.CreateBitmap(width, height, Bitmap.Config.Alpha8);

            Canvas maskCanvas = new Canvas(mask);
            Paint maskPaint = new Paint(PaintFlags.AntiAlias);
            maskPaint.Color = Color.White;

            //Draw the background
            maskCanvas.DrawRect(0f, 0f, width, height, maskPaint);

            // Draw the content which needs to be masked out by changing the paint Xfermode
            maskPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));

            // Unless this segment is the head or tail, the rounded rect extends one radius past
            // that edge, so only the head gets rounded top corners and only the tail gets rounded
            // bottom ones.
            maskCanvas.DrawRoundRect(new RectF(0, IsHead ? 0 : 0 - _cornerRadius, width, IsTail ? height : height + _cornerRadius), _cornerRadius, _cornerRadius, maskPaint);

            return mask;
        }
    }
}
