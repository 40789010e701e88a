/*
 * Slides the tabs view down into place, from one full height above (-height) to 0.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class BillInspectorTabsTranslationAnimation : Animation
    {
        private View _view;

        public BillInspectorTabsTranslationAnimation(View view)
        {
            _view = view;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // At interpolatedTime 0.75 with a 100 px view this gives -25.
            float translationY = -_view.Height + (_view.Height * interpolatedTime);
            _view.TranslationY = translationY;
            _view.RequestLayout();
        }
    }
}
