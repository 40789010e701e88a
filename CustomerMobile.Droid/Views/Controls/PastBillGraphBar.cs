/*
 * Draws one bar of a past-bill graph, whose height comes from DrawingHeight and whose style comes
 * from BarType. An empty bar is an outline of two thin lines joined by a rounded top. A striped
 * bar is filled with a repeating stripe tile, and any other type is a thick round-capped line. The
 * stripe bitmap is decoded in the constructor, recycled on detach and decoded again on the next
 * attach.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using System;

namespace CustomerMobile.Droid.Views.Controls
{
    public class PastBillGraphBar : BaseVerticalAnimationView
    {
        Context _context;
        private Paint _paint;
        private Bitmap _bitmap;
        private BitmapShader _shader;
        private RectShape _stripedBarRect;
        private Paint _stripedBarPaint;

        public BarType BarType
        {
            get; set;
        }

        float _strokeWidth
        {
            get { return 8 * Resources.DisplayMetrics.Density; }
        }

        public PastBillGraphBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            _paint = new Paint();
            _paint.AntiAlias = true;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeWidth = _strokeWidth;
            _paint.Color = Color.White;
            _paint.StrokeCap = Paint.Cap.Round;

            _bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.striped_fill_horz_repeatable_tile);
            // Clamp across and Repeat down, so the tile repeats vertically for any bar height.
            _shader = new BitmapShader(_bitmap, Shader.TileMode.Clamp, Shader.TileMode.Repeat);

            _stripedBarPaint = new Paint();
            _stripedBarPaint.SetStyle(Paint.Style.Fill);
            _stripedBarPaint.AntiAlias = true;
            _stripedBarPaint.SetShader(_shader);

            _stripedBarRect = new RectShape();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Nothing is drawn while DrawingHeight is zero or negative.
            if (DrawingHeight > 0)
            {
                // Top of the bar, lowered by 10 dp: with Height 200, DrawingHeight 120 and density
                // 2, 200 - 120 + 20 = 100.
                float offset = Height - DrawingHeight + (10 * Resources.DisplayMetrics.Density);
                //if empty bar
                if (BarType == BarType.Empty)
                {
                    // The outline uses the shared paint at 1 dp, with its two sides placed where
                    // the edges of the 8 dp bar would be.
                    _paint.StrokeWidth = 1 * Resources.DisplayMetrics.Density;
                    
                    //full height lines
                    float left = Width / 2 - _strokeWidth / 2;
                    float right = Width / 2 + _strokeWidth / 2;
                    canvas.DrawLine(left, Height, left, offset, _paint);
                    canvas.DrawLine(right, Height, right, offset, _paint);

                    // An oval 7 dp tall around the bar top; sweeping 180 degrees from -180 draws
                    // its upper half as the rounded cap.
                    var rectF = new RectF(left, offset - 3 * Resources.DisplayMetrics.Density, right, offset + 4 * Resources.DisplayMetrics.Density);
                    canvas.DrawArc(rectF, -180, 180, false, _paint);
                }
                else if (BarType == BarType.Striped)
                {
                    // Height is DrawingHeight minus 15 dp, floored at 0: 100 px at density 2 gives
                    // 70 px, filled from the top of the canvas.
                    LayoutParameters.Height = Math.Max((int)(DrawingHeight - (15 * Resources.DisplayMetrics.Density)), 0);
                    _stripedBarRect.Resize(Width, LayoutParameters.Height);
                    _stripedBarRect.Draw(canvas, _stripedBarPaint);
                }
                //draw bar
                else
                {
                    // Solid bar: a round-capped 8 dp line from the bottom edge up to the offset.
                    canvas.DrawLine(Width / 2, Height, Width / 2, offset, _paint);
                }
            }
        }

        /// <summary>
        /// Restores the stripe bitmap and shader that detaching recycled; the first attach skips
        /// this because the constructor already loaded them.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            if (_bitmap == null)
            {
                _bitmap = BitmapFactory.DecodeResource(Resources, Resource.Drawable.striped_fill_horz_repeatable_tile);
                _shader = new BitmapShader(_bitmap, Shader.TileMode.Clamp, Shader.TileMode.Repeat);
                _stripedBarPaint.SetShader(_shader);
            }
        }

        protected override void OnDetachedFromWindow()
        {
        
            if (_bitmap != null && !_bitmap.IsRecycled)
            {
                _bitmap.Recycle();
            }

            // Cleared so OnAttachedToWindow knows to decode again.
            _bitmap = null;

            base.OnDetachedFromWindow();
        }
    }
}
