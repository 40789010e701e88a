/*
 * Drives a modal feedback form with two sections: one holds headings, description text and a
 * rating, and the other takes free text. Both item view models get this instance as their
 * ValidatingViewModel, so they can call ValidateFields to make the view re-read
 * IsSubmitButtonEnabled. Submit runs ConfirmSubmitFeedback, which checks the connection and posts
 * the rating and text. It then pushes a success screen, or shows an error alert that closes the
 * form. The two warning commands ask for confirmation before leaving only when some text has been
 * typed.
 */
using System;
using System.Collections.Generic;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace CustomerMobile.Core.ViewModels.Settings.Feedback
{
    public class FeedbackViewModel : BaseModalFormViewModel, IValidatingViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private IAlertService _alertService;
        private readonly IMvxMessenger _messenger;
        private IFeedbackService _feedbackService;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set by CreateFeedbackTextItems and read for its Rating both in IsSubmitButtonEnabled and
        /// when posting; it is null until the constructor has built the sections.
        /// </summary>
        private FormFeedbackTextViewModel _feedbackTextViewModel;
        /// <summary>
        /// Set inside CreateFeedbackInputItems; its FeedbackText decides whether a rating is
        /// required and whether the warning commands ask before closing.
        /// </summary>
        private FormFeedbackInputViewModel _feedbackInputViewModel;

        public FeedbackViewModel(ILocalizableStringsService localizableStringsService,
                                 IAlertService alertService,
                                 ILoadingAnimationService loadingAnimationService,
                                 IMvxMessenger messenger,
                                 IFeedbackService feedbackService,
                                 IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _messenger = messenger;
            _feedbackService = feedbackService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            Title = _localizableStringsService.GetStringForKey("FeedbackScreenTitle");
            SubmitButtonText = _localizableStringsService.GetStringForKey("SubmitFeedbackButton");
            // Runs last so the localizer is already assigned, and the item fields that the submit
            // rule dereferences exist only after this call.
            Sections = CreateSections();
        }

        public override string ProcessingMessage => _localizableStringsService.GetStringForKey("FeedbackProcessing");

        private FormSectionViewModel[] CreateSections()
        {
            var sectionViewModel1 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            sectionViewModel1.Items = CreateFeedbackTextItems();
            
            var sectionViewModel2 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            sectionViewModel2.Items = CreateFeedbackInputItems();
            
            return new List<FormSectionViewModel>
            {
                sectionViewModel1,
                sectionViewModel2,
            }.ToArray();
        }
        
        private FormSectionItemViewModel[] CreateFeedbackTextItems()
        {
            _feedbackTextViewModel = Mvx.IoCProvider.IoCConstruct<FormFeedbackTextViewModel>();
            _feedbackTextViewModel.InputHeadingText = _localizableStringsService.GetStringForKey("FeedbackTitle");
            
            _feedbackTextViewModel.DescriptionText1 = _localizableStringsService.GetStringForKey("FeedbackFirstTextBlock");
            _feedbackTextViewModel.DescriptionTextQuestion = _localizableStringsService.GetStringForKey("FeedbackQuestionTextBlock");
            _feedbackTextViewModel.DescriptionText2 = _localizableStringsService.GetStringForKey("FeedbackSecondTextBlock");
            
            // Lets the item call back into ValidateFields so the submit button state is
            // re-evaluated.
            _feedbackTextViewModel.ValidatingViewModel = this;
            
            return new FormSectionItemViewModel[] { _feedbackTextViewModel };
        }

        private FormSectionItemViewModel[] CreateFeedbackInputItems()
        {
            return new FormSectionItemViewModel[]
            {
                _feedbackInputViewModel = new FormFeedbackInputViewModel
                {
                    ValidatingViewModel = this,
                }
            };
        }


        /// <summary>
        /// Text alone enables submission; with no text, a non-zero rating is needed. For example,
        /// text "" with rating 0 gives false, text "" with rating 3 gives true, and text "Great"
        /// with rating 0 gives true.
        /// </summary>
        public override bool IsSubmitButtonEnabled =>
            IsFeedbackTextNullOrEmpty ? _feedbackTextViewModel.Rating != 0 : true;

        /// <summary>
        /// Whitespace-only or null text counts as empty, because IsNullOrWhiteSpace already returns
        /// true for both.
        /// </summary>
        private bool IsFeedbackTextNullOrEmpty => string.IsNullOrWhiteSpace(_feedbackInputViewModel.FeedbackText) ||
                                             !(_feedbackInputViewModel.FeedbackText.Length > 0); 
        

        /// <summary>
        /// Each read of this property builds a new command object.
        /// </summary>
        public override IMvxCommand Submit => new MvxCommand(() =>
        {
            ConfirmSubmitFeedback.Execute();
        });

        protected IMvxCommand ConfirmSubmitFeedback => new MvxCommand(async () =>
        {
            // Set before any await so the processing state covers the connection check and the
            // post; it is cleared after both branches.
            IsProcessing = true;

            // CloseSelf is handed to the connection check; when the check returns false nothing is
            // posted and only IsProcessing is reset.
            if (_feedbackService.CheckConnection(CloseSelf))
            {
                // Sends the rating and the free text together; the text may be empty or null when
                // only a rating was given.
                if (await _feedbackService.PostFeebackAsync(_feedbackTextViewModel.Rating, _feedbackInputViewModel.FeedbackText))
                {
                    var message = new SuccessMessage
                    {
                        Message = _localizableStringsService.GetStringForKey("FeedbackSuccessfulMessage"),
                        Type = SuccessMessageType.General
                    };
                
                    // On success the form is not closed here; the success screen is pushed with
                    // the localized message.
                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(message, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                }
                
                else if (!await CheckAndHandleDownForMaintenance(false))
                {
                    // Shown only when the maintenance check did not handle the failure; dismissing
                    // the alert closes the form through CloseSelf.
                    _alertService.DisplayAlertWithCompletionBlock(null,
                                        _localizableStringsService.GetStringForKey("FeedbackErrorMessage"),
                                        _localizableStringsService.GetStringForKey("AlertOkText"), CloseSelf);
                }
            }

            IsProcessing = false;
        });

        public IMvxCommand DisplayWarning => new MvxCommand(() =>
        {
            // With typed text, the user must confirm before DismissModalViews runs; with no text
            // it runs at once, even if a rating was set.
            if (!IsFeedbackTextNullOrEmpty)
            {
                _alertService.DisplayConfirmationWithCompletionBlock(null,
                    _localizableStringsService.GetStringForKey("FeedbackWarningMessage"),
                    _localizableStringsService.GetStringForKey("AlertOkText"),
                    _localizableStringsService.GetStringForKey("AlertCancelButtonText"), DismissModalViews);
            }
            else DismissModalViews.Execute();

        });

        public override IMvxCommand DisplayWarningCloseSelf => new MvxCommand(() =>
        {
            // Same rule as DisplayWarning, but it closes only this form through CloseSelf.
            if (!IsFeedbackTextNullOrEmpty)
            {
                _alertService.DisplayConfirmationWithCompletionBlock(null,
                    _localizableStringsService.GetStringForKey("FeedbackWarningMessage"),
                    _localizableStringsService.GetStringForKey("AlertOkText"),
                    _localizableStringsService.GetStringForKey("AlertCancelButtonText"), CloseSelf);
            }
            else CloseSelf.Execute();
        });

        public void ValidateFields()
        {
            // Only tells the view to re-read IsSubmitButtonEnabled; no field value is checked
            // here.
            RaisePropertyChanged(() => IsSubmitButtonEnabled);
        }
    }
}
