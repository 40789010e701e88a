/*
 * Draws a white round-capped arc whose sweep is set by Angle, with a small white bar where the arc
 * starts. Angle and Color only store values and do not invalidate, so callers must request a
 * redraw after changing them.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace CustomerMobile.Droid.Views.Controls
{
    public class Circle : View
    {
        /// <summary>
        /// Android measures arc angles clockwise from the 3 o'clock position, so 91 starts the arc
        /// just past straight down.
        /// </summary>
        int _startAnglePoint => 91;

        Paint _paint;
        float _strokeWidth
        {
            get { return 8 * Resources.DisplayMetrics.Density; }
        }

        public float Angle
        {
            get; set;
        }

        public Color Color
        {
            get { return _paint.Color; }
            set { _paint.Color = value; }
        }

        public Circle(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _paint = new Paint();
            _paint.AntiAlias = true;
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeWidth = _strokeWidth;

            _paint.Color = Color.White;
            _paint.StrokeCap = Paint.Cap.Round;

            Angle = 0;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The width spec is passed for both dimensions, so the height is sized from the width.
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            float rectSize = 2.5f * Resources.DisplayMetrics.Density;
            float innerMargin = 12 * Resources.DisplayMetrics.Density;

            // Width / 2 is integer division, so an odd width drops the half pixel.
            float halfWidth = Width / 2;
            // Radius example at density 2 and width 200: 100 - 16 - 24 = 60, giving an oval from
            // 40 to 160 on both axes.
            float arcRadius = Width / 2 - _strokeWidth - innerMargin;
            var left = halfWidth - arcRadius;
            var top = halfWidth - arcRadius;
            var right = halfWidth + arcRadius;
            var bottom = halfWidth + arcRadius;
            var rectFInner = new RectF(left, top, right, bottom);
            canvas.DrawArc(rectFInner, _startAnglePoint, Angle, false, _paint); //circle inner

            //Center rect
            var paint1 = new Paint();
            paint1.Color = Color.White;
            paint1.StrokeWidth = 1;

            // The bar is 5 dp wide and reaches 12 dp above and below the arc's lowest point; in
            // the example above it spans x 95 to 105 and y 136 to 184.
            float leftRect = halfWidth - rectSize;
            float rightRect = halfWidth + rectSize;
            float topRect = bottom - innerMargin;
            float bottomRect = bottom + innerMargin;
            var rect = new RectF(leftRect, topRect, rightRect, bottomRect);
            canvas.DrawRect(rect, paint1);
        }
    }
}
