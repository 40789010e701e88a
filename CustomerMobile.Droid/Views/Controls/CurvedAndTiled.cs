/*
 * Draws a bitmap as a rounded-rectangle fill. The constructor builds a shader and paint once.
 * OnBoundsChange sizes the rectangle that Draw fills, and SetAlpha and SetColorFilter pass
 * straight through to that paint.
 */
using Android.Graphics;
using Android.Graphics.Drawables;

namespace CustomerMobile.Droid.Views.Controls
{
    class CurvedAndTiled : Drawable
    {
        float mCornerRadius;

        RectF mRect = new RectF();
        BitmapShader mBitmapShader;

        Paint mTilePaint;

        public CurvedAndTiled(Bitmap bitmap, float cornerRadius)
        {
            mCornerRadius = cornerRadius;

            // Repeat tiles the bitmap across the width; Clamp stretches its top and bottom edge
            // pixels over any height beyond the bitmap's own.
            mBitmapShader = new BitmapShader(bitmap, Shader.TileMode.Repeat, Shader.TileMode.Clamp);

            mTilePaint = new Paint();
            mTilePaint.SetStyle(Paint.Style.Fill);
            mTilePaint.AntiAlias = true;
            mTilePaint.SetShader(mBitmapShader);
        }

        protected override void OnBoundsChange(Rect bounds)
        {
            base.OnBoundsChange(bounds);
            mRect.Set(0, 0, bounds.Width(), bounds.Height());
        }

        public override int Opacity
        {
            // Reported as translucent because the rounded corners leave transparent pixels.
            get { return (int)Format.Translucent; }
        }

        public override void Draw(Canvas canvas)
        {
            canvas.DrawRoundRect(mRect, mCornerRadius, mCornerRadius, mTilePaint); // change last two params for other corner rounding 
        }

        public override void SetAlpha(int alpha)
        {
            mTilePaint.Alpha = (alpha);
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            mTilePaint.SetColorFilter(colorFilter);
        }
    }
}
