/*
 * Each frame pans the bill layout so that a point given as fractions of its width and height moves
 * toward the centre. It can also pan back to zero translation. The starting translation is
 * captured in the constructor, so the animation must be built while the view still holds the
 * translation it should start from.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class BillLayoutTranslationAnimation : Animation
    {
        private View _view;
        private bool _isReset;
        private float _xValue;
        private float _yValue;
        /// <summary>
        /// Both originals are snapshots taken at construction, not at animation start.
        /// </summary>
        private float _originalXValue;
        private float _originalYValue;
        private bool _isZooming;
        private int _pagerHeightOffset;

        /// <summary>
        /// xValue and yValue are fractions of the view's size (0 to 1). pagerHeightOffset shifts
        /// the vertical thresholds and the final vertical offset.
        /// </summary>
        public BillLayoutTranslationAnimation(View view, bool isReset, bool isZooming, float xValue, float yValue, int pagerHeightOffset)
        {
            _view = view;
            _isReset = isReset;
            _originalXValue = view.TranslationX;
            _originalYValue = view.TranslationY;
            _xValue = xValue;
            _yValue = yValue;
            _isZooming = isZooming;
            _pagerHeightOffset = pagerHeightOffset;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            if (_isReset)
            {
                // Reset mode blends linearly from the captured translation to 0.
                _view.TranslationX = _originalXValue - (_originalXValue * interpolatedTime);
                _view.TranslationY = _originalYValue - (_originalYValue * interpolatedTime);
            }
            else
            {
                var viewWidth = _view.Width;
                var viewHeight = _view.Height;
                float offsetXLeft = 0;
                float offsetXRight = 0;
                float offsetYTop = 0;
                float offsetYBottom = 0;
                // Integer division happens before conversion to float, so a pager offset of 25
                // gives 12, not 12.5.
                float downwardOffsetValue = _pagerHeightOffset / 2;

                // Add offset for tap on left 25% of screen
                if (viewWidth * _xValue < viewWidth / 4)
                {
                    // Near an edge the point is treated as if it sat at 25% of the width. For a
                    // 1000 px width and x 0.1: 100 < 250, so the offset is 150 and the final
                    // translation is 500 - 100 - 150 = 250 instead of 400.
                    offsetXLeft = viewWidth / 4 - (viewWidth * _xValue);
                }
                else if ((viewWidth - (viewWidth * _xValue)) < viewWidth / 4)
                {
                    // Mirror of the left case. For x 0.9: 1000 - 900 = 100 < 250, so the offset is
                    // 150 and the translation is 500 - 900 + 150 = -250.
                    offsetXRight = viewWidth / 4 - (viewWidth - (viewWidth * _xValue));
                }

                // The top threshold is a quarter of the height minus half the pager offset. For
                // height 2000, offset 100 and y 0.05: 100 < 450, so offsetYTop is 400, the
                // downward offset becomes 0 and the translation is 1000 - 100 - 400 = 500.
                if (viewHeight * _yValue < (viewHeight / 4) - (_pagerHeightOffset / 2))
                {
                    offsetYTop = viewHeight / 4 - (viewHeight * _yValue);
                    downwardOffsetValue = 0;
                }
                // Add offset for tap on bottom 25% of screen
                else if ((viewHeight - (viewHeight * _yValue)) < (viewHeight / 4) + (_pagerHeightOffset / 2))
                {
                    offsetYBottom = viewHeight / 4  - (viewHeight - (viewHeight * _yValue));
                    // The integer -offset / 4 is subtracted below, so the bottom case moves the
                    // view down by a quarter of the pager offset.
                    downwardOffsetValue = (-_pagerHeightOffset / 4);
                }

                if (_isZooming)
                {
                    // Zooming ignores the captured translation and runs from 0 to the target. With
                    // y 0.5 and the middle case, the vertical target is just -downwardOffsetValue.
                    _view.TranslationX = ((viewWidth / 2) - (viewWidth * _xValue) - offsetXLeft + offsetXRight) * interpolatedTime;
                    _view.TranslationY = ((viewHeight / 2) - (viewHeight * _yValue) - offsetYTop + offsetYBottom - downwardOffsetValue) * interpolatedTime;
                }
                else
                {
                    var translationValueX = (viewWidth / 2) - (viewWidth * _xValue) - offsetXLeft + offsetXRight;
                    var translationValueY = (viewHeight / 2) - (viewHeight * _yValue) - offsetYTop + offsetYBottom - downwardOffsetValue;
                    // Non-zooming blends from the captured translation to the same target, so a
                    // pan can continue from an earlier position.
                    _view.TranslationX = _originalXValue - (_originalXValue * interpolatedTime) + (translationValueX * interpolatedTime);
                    _view.TranslationY = _originalYValue - (_originalYValue * interpolatedTime) + (translationValueY * interpolatedTime);
                }
            }

            _view.RequestLayout();
        }
    }
}
