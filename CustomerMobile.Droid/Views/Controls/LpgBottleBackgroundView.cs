/*
 * Draws a gas fill level clipped to a bottle shape. Each draw strokes a thick vertical line up
 * from the bottom by DrawingHeight into an offscreen bitmap, then keeps only the part inside a
 * mask built from a nine-patch bottle drawable, and copies the result to the screen. The two
 * bitmaps are created on first draw and freed on detach or after a drawing error, and the next
 * draw rebuilds them.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using System;

namespace CustomerMobile.Droid.Views.Controls
{
    public class LpgBottleBackgroundView : BaseVerticalAnimationView
    {
        private Paint _paint;
        private Context _context;
        private Bitmap _maskBitmap;
        private Bitmap _resultingBitmap;
        /// <summary>
        /// Width of the fill column in pixels, 32 dp; at density 2 it is 64 px.
        /// </summary>
        float _strokeWidth
        {
            get { return 32 * Resources.DisplayMetrics.Density; }
        }

        float _bottomMargin
        {
            get { return 15 * Resources.DisplayMetrics.Density; }
        }

        public LpgBottleBackgroundView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            SetupPaint();
        }

        private void SetupPaint()
        {
            _paint = new Paint();
            _paint.AntiAlias = true;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeWidth = _strokeWidth;

            _paint.Color = CoreColorConverter.GetColor(ColorConstants.GasBottleFillColor);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Both bitmaps are built together at the current Width and Height; they are rebuilt
            // only after RecycleBitmaps has cleared them.
            if (_resultingBitmap == null || _maskBitmap == null)
            {
                RecycleBitmaps();
                _maskBitmap = Create9PatchBitmap();
                _resultingBitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
            }

            try
            {
                // The offscreen bitmap is reused, so the previous level must be erased first.
                _resultingBitmap.EraseColor(Color.Transparent);
                Canvas tempCanvas = new Canvas(_resultingBitmap);
                Paint maskPaint = new Paint(PaintFlags.AntiAlias);
                maskPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.DstIn));

                // The line rises from the bottom edge: with Height 300 and DrawingHeight 120 it
                // runs from y 300 to y 180.
                tempCanvas.DrawLine(Width / 2, Height, Width / 2, Height - DrawingHeight, _paint); //gas level
                
                // DstIn keeps the drawn level only where the mask is opaque, trimming it to the
                // bottle outline.
                tempCanvas.DrawBitmap(_maskBitmap, 0, 0, maskPaint);
                maskPaint.SetXfermode(null);
                
                canvas.DrawBitmap(_resultingBitmap, 0, 0, new Paint());
            }
            catch (ObjectDisposedException)
            {
                // A disposed bitmap is dropped and the draw retried, which rebuilds both bitmaps.
                RecycleBitmaps();
                OnDraw(canvas);
            }
            catch (Exception)
            {
                // Any other failure also rebuilds the paint before retrying.
                RecycleBitmaps();
                SetupPaint();
                OnDraw(canvas);
            }
        }

        /// <summary>
        /// Recycles only bitmaps that still exist and are not already recycled; a disposed peer is
        /// ignored.
        /// </summary>
        private void RecycleBitmaps()
        {
            try
            {
                if (_resultingBitmap != null && !_resultingBitmap.IsRecycled)
                {
                    _resultingBitmap.Recycle();
                }

                if (_maskBitmap != null && !_maskBitmap.IsRecycled)
                {
                    _maskBitmap.Recycle();
                }
            }
            catch (ObjectDisposedException)
            { }
            // The fields are cleared even if recycling threw, so the next OnDraw rebuilds both
            // bitmaps.
            _resultingBitmap = null;
            _maskBitmap = null;
        }

        /// <summary>
        /// Stretches the nine-patch drawable to the view size and renders it into a new bitmap that
        /// serves as the alpha mask.
        /// </summary>
        private Bitmap Create9PatchBitmap()
        {
            var bitmap = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.red_gas_bottle_nine_patch);

            var chunk = bitmap.GetNinePatchChunk();
            var drawable = new NinePatchDrawable(bitmap, chunk, new Rect(), null);

            drawable.Bounds = new Rect(0, 0, Width, Height);

            var mask = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
            var maskCanvas = new Canvas(mask);

            drawable.Draw(maskCanvas);
            return mask;
        }

        /// <summary>
        /// Frees the native bitmap memory when the view leaves the window.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            RecycleBitmaps();
            base.OnDetachedFromWindow();
        }
    }
}
