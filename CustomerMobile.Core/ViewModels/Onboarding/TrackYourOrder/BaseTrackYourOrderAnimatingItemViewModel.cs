/*
 * Base for tracking rows that animate into view. Each row starts hidden with both animation flags
 * false. StartAppearanceAnimation only sets IsVisible. The started and ended flags are never
 * changed in this class, so they keep their constructor values until another caller sets them.
 * ParentViewModel is a settable link back to the owning order view model.
 */
using System.Linq.Expressions;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class BaseTrackYourOrderAnimatingItemViewModel : FormSectionItemViewModel
    {
        public TrackYourOrderViewModel ParentViewModel { get; set; }

        private bool _appearanceAnimationHasStarted;
        public bool AppearanceAnimationHasStarted
        {
            get => _appearanceAnimationHasStarted;
            set
            {
                _appearanceAnimationHasStarted = value;
                RaisePropertyChanged(() => AppearanceAnimationHasStarted);
            }
        }

        private bool _appearanceAnimationHasEnded;
        public bool AppearanceAnimationHasEnded
        {
            get => _appearanceAnimationHasEnded;
            set
            {
                _appearanceAnimationHasEnded = value;
                RaisePropertyChanged(() => AppearanceAnimationHasEnded);
            }
        }

        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
            }
        }

        public BaseTrackYourOrderAnimatingItemViewModel()
        {
            AppearanceAnimationHasEnded = false;
            AppearanceAnimationHasStarted = false;
            IsVisible = false;
        }

        /// <summary>
        /// Showing the row is the only effect. Calling it again raises the change notification
        /// again.
        /// </summary>
        public void StartAppearanceAnimation()
        {
            IsVisible = true;
        }
    }
}
