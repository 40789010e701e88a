using System;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Navigation
{
    /// <summary>
    /// MvxPresentationHint used to pop the UINavigationController's navigation stack to
    /// the desired ViewModel (first instance in the stack).
    /// </summary>
    public class PopToViewModelPresentationHint : MvxPresentationHint
    {
        public Type ViewModelType { get; set; }

        /// <summary>
        /// The cast makes the call bind to the MvxBundle base constructor instead of another
        /// overload that could also take null.
        /// </summary>
        public PopToViewModelPresentationHint() : base((MvxBundle)null)
        {
        }
    }
}
