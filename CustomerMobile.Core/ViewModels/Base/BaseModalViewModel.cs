/*
 * Base for modally presented view models. It tracks whether the view has disappeared since it last
 * appeared, and offers a command that closes all modals through IBackStackService.
 */
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Base
{
    public class BaseModalViewModel : BaseViewModel
    {
        private IBackStackService _backStackService;

        public BaseModalViewModel()
            : base()
        {
            _backStackService = Mvx.IoCProvider.Resolve<IBackStackService>();
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            ViewEnteredBackground = false;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            ViewEnteredBackground = true;
        }

        public virtual IMvxCommand DisplayWarningCloseSelf
        {
            get
            {
                return new MvxCommand(() =>
                {

                });
            }
        }

        public virtual IMvxAsyncCommand DismissModalViews
        {
            // Each get creates a new command, which passes this view model to the back-stack
            // service when closing the modals.
            get { return new MvxAsyncCommand(() => _backStackService.CloseAllModals(this)); }
        }

        /// <summary>
        /// False until the view has disappeared; it is then set to true by ViewDisappearing and
        /// reset to false by ViewAppearing.
        /// </summary>
        public bool ViewEnteredBackground { get; private set; }
    }
}
