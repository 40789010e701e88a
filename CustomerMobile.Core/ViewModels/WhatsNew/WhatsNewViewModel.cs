/*
 * Shows a modal, paged list of what's-new features that arrive as a JSON string. MvvmCross passes
 * that string to Prepare, which deserializes it into a WhatsNewWebResponse and builds one
 * WhatsNewFeatureViewModel per entry. Assigning Features then decides whether the next button and
 * page indicator are shown. CurrentPageIndex keeps the page in range and hides the next button on
 * the last page, the done and close commands run the base class's DismissModalViews command, and
 * ViewDidBecomeVisible reports the ids of all features as seen. Prepare must run before paging or
 * the visibility call, because both read Features.
 */
using CustomerMobile.Core.Models.WebResponses.WhatsNew;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace CustomerMobile.Core.ViewModels.WhatsNew
{
    public class WhatsNewViewModel : BaseModalViewModel, IMvxViewModel<string>
    {
        #region Backing fields

        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IInfoService _infoService;
        private readonly IWhatsNewService _whatsNewService;
        private readonly ILoadingAnimationService _loadingAnimationService;
        private CancellationTokenSource _cancellationTokenSource;

        private WhatsNewWebResponse _content;

        private WhatsNewFeatureViewModel[] _features;
        private WhatsNewFeatureViewModel _selectedFeature;

        private string _doneButtonTitle;
        private string _nextButtonTitle;

        private bool _isNextButtonHidden;
        private bool _isPageIndicatorHidden;

        private int _currentPageIndex;

        #endregion

        #region View Properties

        /// <summary>
        /// Visibility follows the count: with zero or one feature there is nothing to page to, so
        /// both controls are hidden, and with two or more they are shown.
        /// </summary>
        public WhatsNewFeatureViewModel[] Features
        {
            get => _features;
            set
            {
                _features = value;
                IsNextButtonHidden = _features == null || _features.Length <= 1;
                IsPageIndicatorHidden = _features == null || _features.Length <= 1;
                RaisePropertyChanged(() => Features);
            }
        }

        public WhatsNewFeatureViewModel SelectedFeature
        {
            get => _selectedFeature;
            set
            {
                _selectedFeature = value;
                RaisePropertyChanged(() => SelectedFeature);
            }
        }

        public string DoneButtonTitle
        {
            get => _doneButtonTitle;
            set
            {
                _doneButtonTitle = value;
                RaisePropertyChanged(() => DoneButtonTitle);
            }
        }

        public string NextButtonTitle
        {
            get => _nextButtonTitle;
            set
            {
                _nextButtonTitle = value;
                RaisePropertyChanged(() => NextButtonTitle);
            }
        }

        public bool IsNextButtonHidden
        {
            get => _isNextButtonHidden;
            set
            {
                _isNextButtonHidden = value;
                RaisePropertyChanged(() => IsNextButtonHidden);
            }
        }

        public bool IsPageIndicatorHidden
        {
            get => _isPageIndicatorHidden;
            set
            {
                _isPageIndicatorHidden = value;
                RaisePropertyChanged(() => IsPageIndicatorHidden);
            }
        }

        public IMvxCommand DoneButtonCommand => new MvxCommand(() => Close());

        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                // An out-of-range value sends the index back to the first page instead of being
                // dropped. For example, with three features at index 2, MoveToNextPageCommand
                // tries 3 and the index becomes 0; at index 0, MoveToPreviousPageCommand tries -1,
                // the index stays 0 and no notification is raised. An in-range value hides the
                // next button only on the last page, for example index 2 of 3.
                int oldValue = CurrentPageIndex;
                if (value >= 0 && value < Features.Length)
                {
                    _currentPageIndex = value;
                    IsNextButtonHidden = false;
                    if (_currentPageIndex == Features.Length - 1 && Features.Length != 0)
                    {
                        IsNextButtonHidden = true;
                    }
                }
                else
                {
                    _currentPageIndex = 0;
                }
                if (oldValue != CurrentPageIndex)
                {
                    RaisePropertyChanged(() => CurrentPageIndex);
                }
            }
        }

        public MvxCommand MoveToNextPageCommand => new MvxCommand(() => CurrentPageIndex++);

        public IMvxCommand MoveToPreviousPageCommand => new MvxCommand(() => CurrentPageIndex--);

        public IMvxCommand CloseCommand => new MvxCommand(() => Close());

        #endregion

        #region View configuration

        public void Prepare(string content)
        {
            // If the JSON is null, the response is null and Features is left unassigned.
            _content = JsonConvert.DeserializeObject<WhatsNewWebResponse>(content);

            if(_content != null)
            {
                List<WhatsNewFeatureViewModel> features = new List<WhatsNewFeatureViewModel>();

                // A missing or empty feature list still assigns an empty array, so Features ends
                // up non-null and both paging controls stay hidden.
                if (_content.Features != null && _content.Features.Length > 0)
                {
                    foreach (var feature in _content.Features)
                    {
                        // Built through the IoC container so that the feature's constructor
                        // dependencies are resolved; SetData must follow before the feature is
                        // shown.
                        var featureViewModel = Mvx.IoCProvider.IoCConstruct<WhatsNewFeatureViewModel>();
                        featureViewModel.SetData(feature);
                        features.Add(featureViewModel);
                    }
                }
                Features = features.ToArray();
            }
        }

        #endregion

        #region Constructor

        public WhatsNewViewModel(ILocalizableStringsService localizableStringsService,
            IInfoService infoService, IWhatsNewService whatsNewService,
            ILoadingAnimationService loadingAnimationService)
        {
            _localizableStringsService = localizableStringsService;
            _infoService = infoService;
            _whatsNewService = whatsNewService;
            _loadingAnimationService = loadingAnimationService;
            
            // Both controls stay hidden until Prepare assigns Features, because the count is not
            // known yet.
            IsNextButtonHidden = true;
            IsPageIndicatorHidden = true;
            
            NextButtonTitle = _localizableStringsService.GetStringForKey("NextWhatsNewButtonTitle");
            DoneButtonTitle = _localizableStringsService.GetStringForKey("DoneWhatsNewButtonTitle");
        }

        #endregion

        #region View lifecycle

        /// <summary>
        /// DismissModalViews comes from the base modal class; both DoneButtonCommand and
        /// CloseCommand end up here.
        /// </summary>
        private void Close()
        {
            DismissModalViews.Execute();
        }

        private void PostNotificationSeen()
        {
            // Sends every feature's id in a single call, in list order; with no features, an empty
            // array is still submitted. The result of SubmitWhatsNew is neither awaited nor
            // checked here.
            int[] requestIds = Features.Select(x => x.NotificationID).ToArray();
            _whatsNewService.SubmitWhatsNew(requestIds);
        }

        /// <summary>
        /// Each call submits the ids again.
        /// </summary>
        public void ViewDidBecomeVisible()
        {
            PostNotificationSeen();
        }

        #endregion
    }
}
