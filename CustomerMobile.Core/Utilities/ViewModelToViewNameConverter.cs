/*
 * Derives a view name by cutting the view model's type name at its last 'M' or 'm', so
 * LoginViewModel becomes LoginView.
 */
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Utilities
{
    public class ViewModelToViewNameConverter
    {
        public static string GetName(IMvxViewModel viewModel)
        {
            var name = viewModel.GetType().Name;
            return name.Remove(name.LastIndexOf("M", System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
