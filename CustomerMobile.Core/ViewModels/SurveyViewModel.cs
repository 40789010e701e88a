/*
 * Shows a survey panel as one rating item per content entry, and posts the collected answers to
 * the URL of whichever action the user picks. SetData must run before any command, because the
 * commands read action URLs from the stored panel. Each item calls back through DidSelectRating,
 * which recomputes whether Submit is enabled. Submitting posts only when a connection check
 * passes, then closes the survey through the survey navigator.
 */
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models.WebResponses.Survey;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Survey;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;

namespace CustomerMobile.Core.ViewModels
{
    public class SurveyViewModel : MvxViewModel, SurveyItemViewModelCallback
    {
        private ILocalizableStringsService _localizableStringsService;
        private ILoadingAnimationService _loadingAnimationService;
        private ISurveyService _surveyService;
        /// <summary>
        /// Null until SetData runs. SubmitCommand, NoThanksCommand and MaybeLaterCommand all
        /// dereference it.
        /// </summary>
        private SurveyPanel _panelSurvey;
        private IOnboardingService _onboardingService;
        private IAlertService _alertService;
        private ISurveyNavigatorService _navigatorService;

        private string _submitButtonText;
        public string SubmitButtonText
        {
            get => _submitButtonText;
            set
            {
                _submitButtonText = value;
                RaisePropertyChanged(() => SubmitButtonText);
            }
        }

        private string _maybeLaterButtonText;
        public string MaybeLaterButtonText
        {
            get => _maybeLaterButtonText;
            set
            {
                _maybeLaterButtonText = value;
                RaisePropertyChanged(() => MaybeLaterButtonText);
            }
        }

        private string _noThanksButtonText;
        public string NoThanksButtonText
        {
            get => _noThanksButtonText;
            set
            {
                _noThanksButtonText = value;
                RaisePropertyChanged(() => NoThanksButtonText);
            }
        }

        private bool _isSubmitButtonEnabled;
        public bool IsSubmitButtonEnabled
        {
            get => _isSubmitButtonEnabled;
            set
            {
                _isSubmitButtonEnabled = value;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        private SurveyItemViewModel[] _surveyItemsViewModel;
        public SurveyItemViewModel[] SurveyItemsViewModel
        {
            get => _surveyItemsViewModel;
            set
            {
                _surveyItemsViewModel = value;
                RaisePropertyChanged(() => SurveyItemsViewModel);
            }
        }

        /// <summary>
        /// The three commands differ only in which panel action's Url is submitted.
        /// </summary>
        public IMvxCommand SubmitCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SubmitSurvey(_panelSurvey.GetSubmitAction().Url);
                });
            }
        }

        public IMvxCommand NoThanksCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SubmitSurvey(_panelSurvey.GetNoThanksAction().Url);
                });
            }
        }

        public IMvxCommand MaybeLaterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    SubmitSurvey(_panelSurvey.GetMaybeLaterAction().Url);
                });
            }
        }

        public SurveyViewModel(ILocalizableStringsService localizableStringsService, ILoadingAnimationService loadingAnimationService, ISurveyService surveyService, IOnboardingService onboardingService, IAlertService alertService, ISurveyNavigatorService navigatorService)
        {
            _localizableStringsService = localizableStringsService;
            _loadingAnimationService = loadingAnimationService;
            _surveyService = surveyService;
            _onboardingService = onboardingService;
            _alertService = alertService;
            _navigatorService = navigatorService;
            // Starts empty so that ToogleSubmitButton and SubmitSurvey can iterate before SetData
            // assigns items.
            _surveyItemsViewModel = new SurveyItemViewModel[0];
        }

        /// <summary>
        /// Replaces any previous items. Each item is built through the IoC container so its own
        /// dependencies are injected, and each gets this instance as CallBack.
        /// </summary>
        public void SetData(SurveyPanel surveyPanel){
            _panelSurvey = surveyPanel;
            SubmitButtonText = _panelSurvey.GetSubmitAction().Title;
            NoThanksButtonText = _panelSurvey.GetNoThanksAction().Title;
            MaybeLaterButtonText = _panelSurvey.GetMaybeLaterAction().Title;
            List<SurveyItemViewModel> viewModels = new List<SurveyItemViewModel>();
            foreach (SurveyContent item in _panelSurvey.contents)
            {
                SurveyItemViewModel viewModel = Mvx.IoCProvider.IoCConstruct<SurveyItemViewModel>();
                viewModel.SetData(item);
                viewModel.CallBack = this;
                viewModels.Add(viewModel);
            }
            SurveyItemsViewModel = viewModels.ToArray();
            // Sets the initial Submit state from the newly built items.
            ToogleSubmitButton();
        }

        /// <summary>
        /// Submit is enabled only when every item has a non-null, non-empty SelectedRating.
        /// Example: three items rated "4", "" and "2" give false at the second item. With zero
        /// items the loop never runs, so Submit is enabled.
        /// </summary>
        private void ToogleSubmitButton(){
            foreach (SurveyItemViewModel item in _surveyItemsViewModel)
            {
                if((item.SelectedRating == null) || (item.SelectedRating.Length == 0)){
                    IsSubmitButtonEnabled = false;
                    return;
                }
            }
            IsSubmitButtonEnabled = true;
        }
        /// <summary>
        /// Without a connection nothing is posted and the survey stays open. Each answer pairs an
        /// item's content Id with its SelectedRating, so No thanks and Maybe later can send null or
        /// empty values for unrated items.
        /// </summary>
        private void SubmitSurvey(string url){
            if(_onboardingService.CheckConnection()){
                var answers = new List<SurveyAnswer>();
                foreach (var item in SurveyItemsViewModel)
                {
                    answers.Add(new SurveyAnswer(){
                        Id = item.SurveyContent.Id,
                        Value = item.SelectedRating
                    });
                }

                _surveyService.PostSurvey(url, answers);
                // The survey closes right after PostSurvey returns, whichever action URL was used.
                Close.Execute();
            }
        }

        public IMvxCommand Close
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _navigatorService.CloseSurvey();
                });
            }
        }

        /// <summary>
        /// The selected value is not used; only the Submit state is recomputed from all items.
        /// </summary>
        public void DidSelectRating(string value)
        {
            ToogleSubmitButton();
        }
    }
}
