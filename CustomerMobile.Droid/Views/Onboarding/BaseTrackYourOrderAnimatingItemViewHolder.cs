/*
 * Fades a recycler row's container layout into view when its bound view model reports it visible.
 * The container starts at alpha 0. DelayBind defers creating the bindings until MvvmCross supplies
 * the row's data context, and then the two animation flags and IsVisible are pushed into this
 * holder. The IsVisible setter reads those flags to decide between starting the timed alpha
 * animation and setting alpha straight to 1.
 */
using Android.Content;
using MvvmCross.DroidX.RecyclerView;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Animations;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding
{
    public class BaseTrackYourOrderAnimatingItemViewHolder : MvxRecyclerViewHolder
    {
        private bool _isVisible = false;
        protected LinearLayout _containerLayout;

        public BaseTrackYourOrderAnimatingItemViewHolder(View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _containerLayout = view.FindViewById<LinearLayout>(Resource.Id.containerLayout);
            // The row stays invisible until IsVisible is set true; nothing in this class lowers
            // alpha again afterwards.
            _containerLayout.Alpha = 0;

            DelayBind(BindModels);
        }

        private void BindModels()
        {
            var bindingSet = this.CreateBindingSet<BaseTrackYourOrderAnimatingItemViewHolder, CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder.BaseTrackYourOrderAnimatingItemViewModel>();
            bindingSet.Bind(this).For(v => v.AppearanceAnimationHasStarted).To(vm => vm.AppearanceAnimationHasStarted);
            bindingSet.Bind(this).For(v => v.AppearanceAnimationHasEnded).To(vm => vm.AppearanceAnimationHasEnded);
            bindingSet.Bind(this).For(v => v.IsVisible).To(vm => vm.IsVisible);
            bindingSet.Apply();
        }

        public bool AppearanceAnimationHasStarted { get; set; }
        public bool AppearanceAnimationHasEnded { get; set; }
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Visible with no animation started runs the animation, and visible after it has
                // ended sets alpha to 1 so a finished row shows at once instead of replaying.
                // Visible while started but not ended, or not visible, changes nothing.
                if (IsVisible && !AppearanceAnimationHasStarted)
                {
                    ViewAlphaAnimation animation = new ViewAlphaAnimation(_containerLayout, true);
                    animation.Duration = CustomerMobile.Core.Constants.NumberConstants.TrackYourOrder.AppearanceAnimationDuration;
                    _containerLayout.Animation = animation;
                    _containerLayout.StartAnimation(animation);
                }
                else if(IsVisible && AppearanceAnimationHasEnded)
                {
                    _containerLayout.Alpha = 1.0f;
                }
            }
        }
    }
}
