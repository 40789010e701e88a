/*
 * Moves a marker image over the bill image, using BillInspectorView.GetMappedMarkerPoint to turn
 * coordinates into a translation point on every frame. In non-zooming mode the marker is placed at
 * the point for fromX and fromY each frame. In zooming mode it travels from the point for toX and
 * toY to the point for fromX and fromY, rotating as it goes.
 */
using System;

using Android.Graphics;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CustomerMobile.Droid.Views.UnderstandingYourBill;

namespace CustomerMobile.Droid.Animations
{
    public class BillMarkerTranslationAnimation : Animation
    {
        private ImageView _markerView;
        private ImageView _parentView;
        private View _parentLayout;
        private float _xValue;
        private float _yValue;
        private bool _isZooming;
        private float _xOrigin;
        private float _yOrigin;

        /// <summary>
        /// fromX and fromY are stored as _xValue and _yValue; toX and toY are stored as _xOrigin
        /// and _yOrigin. The travel starts at the latter pair.
        /// </summary>
        public BillMarkerTranslationAnimation(ImageView markerImageView, ImageView mainImageView, View markersLayout, float fromX, float fromY, bool translatingFromMarkerToSelected, float toX, float toY)
        {
            _markerView = markerImageView;
            _parentView = mainImageView;
            _parentLayout = markersLayout;
            _xValue = fromX;
            _yValue = fromY;
            _xOrigin = toX;
            _yOrigin = toY;
            _isZooming = translatingFromMarkerToSelected;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // Both points are mapped again on every frame, so the result follows the current
            // layout and image sizes.
            Point mappedPointOrigin = BillInspectorView.GetMappedMarkerPoint(_parentLayout, _parentView, _xOrigin, _yOrigin);
            Point mappedPoint = BillInspectorView.GetMappedMarkerPoint(_parentLayout, _parentView, _xValue, _yValue);

            if (!_isZooming)
            {
                _markerView.TranslationX = mappedPoint.X;
                _markerView.TranslationY = mappedPoint.Y;
            }
            else
            {
                var isOnLeftSide = _xValue < _xOrigin;

                var translationOriginX = mappedPointOrigin.X;
                var translationLocationX = mappedPoint.X;
                // This is a linear move from the origin point at time 0 to the value point at time
                // 1.
                _markerView.TranslationX = translationOriginX - ((translationOriginX - translationLocationX) * interpolatedTime);

                var translationOriginY = mappedPointOrigin.Y;
                var translationLocationY = mappedPoint.Y;
                _markerView.TranslationY = translationOriginY - ((translationOriginY - translationLocationY) * interpolatedTime);

                // When the two x values are equal, the rotation is not changed at all.
                if (Math.Abs(_xValue - _xOrigin) > float.Epsilon)
                {
                    // A marker whose value lies left of its origin turns from 90 to 0 degrees;
                    // otherwise it turns from 270 to 360. At time 0.5 that gives 45 or 315.
                    var rotationValueLeft = 90 - (90 * interpolatedTime);
                    var rotationValueRight = 270 + (90 * interpolatedTime);
                    _markerView.Rotation = isOnLeftSide ? rotationValueLeft : rotationValueRight;
                }
            }

            _markerView.RequestLayout();
        }
    }
}
