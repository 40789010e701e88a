/*
 * Striped background shape that is rendered once into a bitmap and set as the view's Background.
 * The first draw with a non-zero size builds it, and later draws leave it alone. It has rounded
 * top corners, and also rounded bottom corners when RoundAllCorners is set.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace CustomerMobile.Droid.Views.Controls
{
    public class PastBillEstimateRoundedRect : View
    {
        public bool RoundAllCorners
        {
            get; set;
        }

        bool _isBackgroundSet;
        Bitmap _bitMap;
        public PastBillEstimateRoundedRect(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _isBackgroundSet = false;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // The flag stops a rebuild on every draw, including the redraw caused by setting
            // Background; a zero size delays the build until layout has given one.
            if (!_isBackgroundSet && Height > 0 && Width > 0)
            {
                Background = new BitmapDrawable(GetRoundedCornerBitmap());
                _isBackgroundSet = true;
            }
        }

        public Bitmap GetRoundedCornerBitmap()
        {
            Bitmap output = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(output);

            // The corner radius is half the width, so the top forms a semicircle.
            var newWidth = Width / 2;

            var color = Color.White;

            var paint = new Paint();
            // Without RoundAllCorners the shape is stretched down by the radius, so its lower
            // corners fall outside the bitmap: width 40 and height 100 give radius 20 and a rect
            // 120 tall, and only the top corners stay rounded.
            var rect = RoundAllCorners ? new Rect(0, 0, Width, Height) : new Rect(0, 0, Width, Height + newWidth);
            var rectF = new RectF(rect);

            paint.AntiAlias = true;
            canvas.DrawARGB(0, 0, 0, 0);
            paint.Color = color;
            canvas.DrawRoundRect(rectF, newWidth, newWidth, paint);

            // SrcIn paints the striped tile only where the white rounded shape was drawn.
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            _bitMap = new BitmapDrawable(BitmapFactory.DecodeResource(Resources, Resource.Drawable.striped_fill_horz_repeatable_tile)).Bitmap;
            canvas.DrawBitmap(_bitMap, rect, rect, paint);

            return output;
        }

        /// <summary>
        /// Recycles the decoded tile; the background drawable holds the separate output bitmap.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            if (_bitMap != null)
            {
                _bitMap.Recycle();
                _bitMap = null;
            }
            
            base.OnDetachedFromWindow();
        }
    }
}
