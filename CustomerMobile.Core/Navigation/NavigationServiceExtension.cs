/*
 * Adds a generic helper that asks the navigation service to pop back to view model type T by
 * sending a PopToViewModelPresentationHint.
 */
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Navigation
{
    public static class NavigationServiceExtension
    {
        public static Task PopToViewModel<T>(this IMvxNavigationService navigationService) where T : IMvxViewModel
        {
            return navigationService.ChangePresentation(new PopToViewModelPresentationHint
            {
                ViewModelType = typeof(T)
            });
        }
    }
}
