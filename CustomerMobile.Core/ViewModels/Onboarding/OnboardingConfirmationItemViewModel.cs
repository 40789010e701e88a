/*
 * Holds one title and value pair for binding. Each setter stores the new text and raises a
 * property change, even when the value is unchanged.
 */
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class OnboardingConfirmationItemViewModel : MvxViewModel
    {
        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        string _value;
        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }
    }
}
