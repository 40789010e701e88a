/*
 * Draws a rounded white arc of Angle degrees plus a small white rectangle, inside a square custom
 * view. Sizes are in density-independent units, converted with the display density. The
 * constructor sets up the shared arc paint, OnMeasure makes the view square, and OnDraw lays out
 * both shapes from the view's width.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace CustomerMobile.Droid.Views
{
    public class HalfArch : View
    {
        const int _startAnglePoint = 180;
        Paint _paint;
        /// <summary>
        /// Eight dp in pixels, read again on each access; it is 16 px at density 2.
        /// </summary>
        float _strokeWidth => 8 * Resources.DisplayMetrics.Density;
        public float Angle { get; set; }
        /// <summary>
        /// Applies only to the arc paint; the rectangle always uses its own white paint.
        /// </summary>
        public Color Color
        {
            get => _paint.Color;
            set => _paint.Color = value;
        }
        public HalfArch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _paint = new Paint
            {
                AntiAlias = true
            };
            _paint.SetStyle(Paint.Style.Stroke);
            _paint.StrokeWidth = _strokeWidth;
            _paint.Color = Color.White;
            _paint.StrokeCap = Paint.Cap.Round;
            Angle = 0;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The width spec is passed for both dimensions, so the height follows the width and
            // the view is square.
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var radiusLength = 2.5f * Resources.DisplayMetrics.Density;
            var offset = 12 * Resources.DisplayMetrics.Density;
            // Width / 2 is integer division: a width of 201 gives 100.
            float centerPoint = Width / 2;
            // At density 2 and width 200: 100 - 16 - 24 = 60, so the oval spans 40 to 160 on both
            // axes.
            var arcRadius = Width / 2 - _strokeWidth - offset;
            var arcLeft = centerPoint - arcRadius;
            var arcRight = centerPoint + arcRadius;
            var arcTop = centerPoint - arcRadius;
            var arcBottom = centerPoint + arcRadius;
            RectF oval = new RectF(arcLeft, arcTop, arcRight, arcBottom);
            // Android measures angles clockwise from three o'clock, so 180 starts at the left
            // edge; an Angle of 180 sweeps over the top half.
            canvas.DrawArc(oval, _startAnglePoint, Angle, false, _paint);

            var squarePaint = new Paint();
            squarePaint.Color = Color.White;
            squarePaint.StrokeWidth = 1;
            // The rectangle spans offset on each side of the arc's left edge and runs from the
            // center down by two radiusLength. With the numbers above it is 16 to 64 across and
            // 100 to 110 down.
            var squareLeft = arcLeft - offset;
            System.Console.Write("Square Left " + squareLeft.ToString());
            var squareRight = arcLeft + offset;
            System.Console.Write("Square Right " + squareRight.ToString());
            var squareTop = centerPoint + 0;
            System.Console.Write("Square Top " + squareTop.ToString());
            var squareBottom = centerPoint + radiusLength * 2;
            System.Console.Write("Square Bottom " + squareBottom.ToString());
            RectF boundingRect = new RectF(squareLeft, squareTop, squareRight, squareBottom);
            canvas.DrawRect(boundingRect, squarePaint);
        }
    }
}
