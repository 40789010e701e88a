/*
 * Calendar day cell that paints its own background before the text. The background depends on
 * DayType and IsSelected: whole-cell fills for fully available and overflow days, and cells split
 * along the bottom-left to top-right diagonal for days that are only partly available. Grid
 * borders are drawn over the fill. IsHead and IsTail pick the heavier or lighter border for the
 * left and right edges. The fields are set from outside and read only in OnDraw, so changing them
 * takes a redraw to show.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using System;
using CustomerMobile.Droid.Converters;
using AndroidX.Core.Content;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Controls
{
    public class CalendarDayTextView : TextView
    {
        Paint _halfSizeBorderPaint;
        Paint _borderPaint;
        Paint _availableBackgroundPaint;
        Paint _unavailableBackgroundPaint;
        Paint _highlighterPaint;

        public bool IsSelected { get; set; }
        /// <summary>
        /// Public field rather than a property; OnDraw checks it against FullyAvailable,
        /// PartiallyAvailableStart, PartiallyAvailableEnd and Overflow, and any other value gets
        /// only the available fill and borders.
        /// </summary>
        public CalendarDayType DayType;
        public bool IsHead { get; set; }
        public bool IsTail { get; set; }
        public CalendarDayTextView(Context context) : base(context)
        {
            SetUpPaint();
        }

        /// <summary>
        /// Every constructor, including the JNI one used to wrap an existing Java peer, runs
        /// SetUpPaint so OnDraw never meets a null paint.
        /// </summary>
        public CalendarDayTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            SetUpPaint();
        }

        public CalendarDayTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetUpPaint();
        }

        public CalendarDayTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            SetUpPaint();
        }

        public CalendarDayTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            SetUpPaint();
        }

        private void SetUpPaint()
        {
            _borderPaint = new Paint();
            _borderPaint.SetStyle(Paint.Style.Stroke);
            _borderPaint.Color = CoreColorConverter.GetColor(ColorConstants.CalendarDayBorder);
            // Stroke widths are rounded to whole pixels: at density 2 the full border is 2 px and
            // the half border is 1 px.
            _borderPaint.StrokeWidth = (float)Math.Round(1 * Resources.DisplayMetrics.Density);

            _halfSizeBorderPaint = new Paint();
            _halfSizeBorderPaint.SetStyle(Paint.Style.Stroke);
            _halfSizeBorderPaint.Color = CoreColorConverter.GetColor(ColorConstants.CalendarDayBorder);
            _halfSizeBorderPaint.StrokeWidth = (float)Math.Round(0.5f * Resources.DisplayMetrics.Density);

            _availableBackgroundPaint = new Paint();
            _availableBackgroundPaint.SetStyle(Paint.Style.Fill);
            _availableBackgroundPaint.Color = CoreColorConverter.GetColor(ColorConstants.CalendarDayAvailableBackground);

            _unavailableBackgroundPaint = new Paint();
            _unavailableBackgroundPaint.SetStyle(Paint.Style.Fill);
            _unavailableBackgroundPaint.Color = CoreColorConverter.GetColor(ColorConstants.CalendarDayUnavailableBackground);

            _highlighterPaint = new Paint();
            _highlighterPaint.SetStyle(Paint.Style.Fill);
            _highlighterPaint.Color = CoreColorConverter.GetColor(ColorConstants.CalendarDayHighlightedBackground);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Every type except Overflow starts with the available fill, and the branches below
            // paint over part or all of it.
            if (DayType != CalendarDayType.Overflow)
            {
                canvas.DrawRect(0, 0, Width, Height, _availableBackgroundPaint);
            }
            if (DayType == CalendarDayType.FullyAvailable)
            {
                // A selected fully available day is covered entirely by the highlight.
                if (IsSelected)
                {
                    canvas.DrawRect(0, 0, Width, Height, _highlighterPaint);
                }
            }
            else if (DayType == CalendarDayType.PartiallyAvailableStart)
            {
                // Start day: the lower-right half shows as unavailable, and a selection highlights
                // only the upper-left half that stays available.
                DrawBottomRightTriangle(canvas, _unavailableBackgroundPaint);
                if (IsSelected)
                {
                    DrawTopLeftTriangle(canvas, _highlighterPaint);
                }
            }
            else if (DayType == CalendarDayType.PartiallyAvailableEnd)
            {
                // End day is the mirror case: the upper-left half is unavailable and a selection
                // highlights the lower-right half.
                DrawTopLeftTriangle(canvas, _unavailableBackgroundPaint);
                if (IsSelected)
                {
                    DrawBottomRightTriangle(canvas, _highlighterPaint);
                }
            }
            else if (DayType == CalendarDayType.Overflow)
            {
                canvas.DrawRect(0, 0, Width, Height, _unavailableBackgroundPaint);
            }

            // Top and bottom edges always use the full border; the left edge uses it only when
            // IsHead and the right edge only when IsTail, otherwise the half-width paint.
            canvas.DrawLine(0, 0, Width, 0, _borderPaint);
            canvas.DrawLine(0, Height, Width, Height, _borderPaint);
            canvas.DrawLine(0, 0, 0, Height, IsHead ? _borderPaint : _halfSizeBorderPaint);
            canvas.DrawLine(Width, 0, Width, Height, IsTail ? _borderPaint : _halfSizeBorderPaint);
            // Base drawing comes last so the text sits above the fills and borders.
            base.OnDraw(canvas);
        }

        /// <summary>
        /// Fills the triangle (0,H), (W,H), (W,0), the half of the cell below the diagonal from
        /// bottom-left to top-right.
        /// </summary>
        private void DrawBottomRightTriangle(Canvas canvas, Paint paint)
        {
            Path path = new Path();
            path.MoveTo(0, Height);
            path.LineTo(Width, Height);
            path.LineTo(Width, 0);
            path.LineTo(0, Height);
            path.Close();
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Fills the triangle (0,H), (0,0), (W,0), the half above that same diagonal, so the two
        /// helpers together cover the cell.
        /// </summary>
        private void DrawTopLeftTriangle(Canvas canvas, Paint paint)
        {
            Path path = new Path();
            path.MoveTo(0, Height);
            path.LineTo(0, 0);
            path.LineTo(Width, 0);
            path.LineTo(0, Height);
            path.Close();
            canvas.DrawPath(path, paint);
        }
    }
}
