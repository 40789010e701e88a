/*
 * Base for form screens built from sections of item view models, with loading and processing
 * states driving a shared loading animation. Its two services come from the MvvmCross IoC
 * container in the constructor, so they must be registered before any derived form is created.
 * Setting IsLoading hides the form behind an overlay animation and reveals it again on false.
 * Setting IsProcessing runs a non-overlay animation with ProcessingMessage and refreshes the
 * submit-related properties that derived classes can override.
 */
using System.Linq.Expressions;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class BaseFormViewModel : BaseViewModel
    {
        private ILoadingAnimationService _loadingAnimationService;
        private ILocalizableStringsService _localizableStringsService;

        private FormSectionViewModel[] _sections;
        private bool _isFormHidden;
        private bool _isLoading;
        private bool _isProcessing;
        private string _submitButtonText;

        // For scenarios where a ViewModels processing state has different messaging between active and background states (e.g. Direct Debit processing state)
        public virtual string ProcessingMessage => _localizableStringsService.GetStringForKey("GenericLoadingTitle");

        public FormSectionViewModel[] Sections
        {
            get => _sections;
            set
            {
                _sections = value;
                RaisePropertyChanged(() => Sections);
            }
        }

        /// <summary>
        /// Built anew on every read. Only selected items that are FormButtonLineItemViewModel run
        /// their Action; any other object, including other form items, is ignored.
        /// </summary>
        public virtual IMvxCommand ItemSelectedCommand => new MvxCommand<object>((buttonLineItemViewModel) =>
        {
            if (buttonLineItemViewModel is FormSectionItemViewModel)
            {
                if (buttonLineItemViewModel is FormButtonLineItemViewModel buttonLineItem)
                {
                    buttonLineItem.Action.Execute();
                }
            }
        });

        public bool IsFormHidden
        {
            get => _isFormHidden;

            set
            {
                _isFormHidden = value;
                RaisePropertyChanged(() => IsFormHidden);
            }
        }

        public bool IsLoading
        {
            get => _isLoading;

            set
            {
                _isLoading = value;

                // The form is hidden before the animation starts, and the animation is stopped
                // before the form is shown again.
                if (_isLoading)
                {
                    IsFormHidden = true;
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), isOverlay: true);
                }
                else
                {
                    _loadingAnimationService.Stop();
                    IsFormHidden = false;
                }

                RaisePropertyChanged(() => IsLoading);
            }
        }

        public bool IsProcessing
        {
            get => _isProcessing;

            set
            {
                _isProcessing = value;

                if (_isProcessing)
                {
                    _loadingAnimationService.Start(ProcessingMessage);
                }
                else
                {
                    _loadingAnimationService.Stop();
                }

                // IsSubmitButtonEnabled and ButtonContainerBackgroundColor are plain virtual
                // properties that raise nothing themselves, so these notifications are what make
                // bound views re-read them when processing changes.
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
                RaisePropertyChanged(() => ButtonContainerBackgroundColor);
                RaisePropertyChanged(() => IsProcessing);
            }
        }

        public string SubmitButtonText
        {
            get => _submitButtonText;
            set
            {
                _submitButtonText = value;
                RaisePropertyChanged(() => SubmitButtonText);
            }
        }

        /// <summary>
        /// Has no setter or initializer, so it is null unless a derived class overrides it.
        /// </summary>
        public virtual IMvxCommand Submit { get; }

        public virtual bool IsSubmitButtonEnabled { get; set; }

        public virtual CoreColor ButtonContainerBackgroundColor { get; set; }

        public BaseFormViewModel()
        {
            _loadingAnimationService = Mvx.IoCProvider.Resolve<ILoadingAnimationService>();
            _localizableStringsService = Mvx.IoCProvider.Resolve<ILocalizableStringsService>();

            SubmitButtonText = _localizableStringsService.GetStringForKey("SelectButtonTitle");
        }
    }
}
