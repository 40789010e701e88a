/*
 * Represents one step in the order-tracking list. SetData copies the step's header, content, state
 * and ids into bindable properties and builds child view models for its action buttons and
 * sub-text lines. It keeps a reference to the owning TrackYourOrderViewModel, which supplies the
 * location and order id for the buttons. That parent is also handed this item through
 * ExpandNewItem, both by the two toggle commands and when a step arrives marked as not collapsed.
 * The class sets only a few of its many visibility and animation flags, at construction and in the
 * two Start methods. Links open in the in-app web view for https and in the external browser
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderItemViewModel : BaseTrackYourOrderAnimatingItemViewModel
    {
        readonly ILocalizableStringsService _localizableStringService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// This is the raw response item behind the view model. Only SetData writes it, so outside
        /// code can read it but not replace it.
        /// </summary>
        public TrackYourOrderItem TrackYourOrderItem { get; private set; }

        private long _id;

        public long Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        private string _stepId;

        public string StepId
        {
            get
            {
                return _stepId;
            }
            set
            {
                _stepId = value;
                RaisePropertyChanged(() => StepId);
            }
        }

        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _content;

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        private string _state;

        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                RaisePropertyChanged(() => State);
            }
        }

        private string _subTitle;

        public string SubTitle
        {
            get
            {
                return _subTitle;
            }
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        private TrackYourOrderItemActionViewModel[] _actionItems;

        public TrackYourOrderItemActionViewModel[] ActionItems
        {
            get
            {
                return _actionItems;
            }
            set
            {
                _actionItems = value;
                RaisePropertyChanged(() => ActionItems);
            }
        }

        private TrackYourOrderItemSubTextViewModel[] _subTextItems;

        public TrackYourOrderItemSubTextViewModel[] SubTextItems
        {
            get
            {
                return _subTextItems;
            }
            set
            {
                _subTextItems = value;
                RaisePropertyChanged(() => SubTextItems);
            }
        }

        private bool _isExpanded;

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        private bool _isContentVisible;

        public bool IsContentVisible
        {
            get
            {
                return _isContentVisible;
            }
            set
            {
                _isContentVisible = value;
                RaisePropertyChanged(() => IsContentVisible);
            }
        }

        /// <summary>
        /// The two expand/collapse flags begin as ended true and started false, set by the
        /// constructor; nothing else in this class writes them.
        /// </summary>
        private bool _expandOrCollapseHasEnded;

        public bool ExpandOrCollapseHasEnded
        {
            get
            {
                return _expandOrCollapseHasEnded;
            }
            set
            {
                _expandOrCollapseHasEnded = value;
                RaisePropertyChanged(() => ExpandOrCollapseHasEnded);
            }
        }

        private bool _expandOrCollapseHasStarted;

        public bool ExpandOrCollapseHasStarted
        {
            get
            {
                return _expandOrCollapseHasStarted;
            }
            set
            {
                _expandOrCollapseHasStarted = value;
                RaisePropertyChanged(() => ExpandOrCollapseHasStarted);
            }
        }

        /// <summary>
        /// IsTail and IsHead are not assigned anywhere in this class, so they stay false unless
        /// they are set from outside.
        /// </summary>
        private bool _isTail;

        public bool IsTail
        {
            get
            {
                return _isTail;
            }
            set
            {
                _isTail = value;
                RaisePropertyChanged(() => IsTail);
            }
        }

        private bool _isHead;

        public bool IsHead
        {
            get
            {
                return _isHead;
            }
            set
            {
                _isHead = value;
                RaisePropertyChanged(() => IsHead);
            }
        }

        private CoreColor[] _gradientColors;

        public CoreColor[] GradientColors
        {
            get
            {
                return _gradientColors;
            }
            set
            {
                _gradientColors = value;
                RaisePropertyChanged(() => GradientColors);
            }
        }

        private bool _isGradientVisible;

        public bool IsGradientVisible
        {
            get
            {
                return _isGradientVisible;
            }
            set
            {
                _isGradientVisible = value;
                RaisePropertyChanged(() => IsGradientVisible);
            }
        }

        private bool _isIconVisible;

        public bool IsIconVisible
        {
            get
            {
                return _isIconVisible;
            }
            set
            {
                _isIconVisible = value;
                RaisePropertyChanged(() => IsIconVisible);
            }
        }

        /// <summary>
        /// The four gradient and icon animation start/end flags start false, and no method in this
        /// class writes them.
        /// </summary>
        bool _gradientAnimationHasStarted;

        public bool GradientAnimationHasStarted
        {
            get
            {
                return _gradientAnimationHasStarted;
            }
            set
            {
                _gradientAnimationHasStarted = value;
                RaisePropertyChanged(() => GradientAnimationHasStarted);
            }
        }

        bool _gradientAnimationHasEnded;

        public bool GradientAnimationHasEnded
        {
            get
            {
                return _gradientAnimationHasEnded;
            }
            set
            {
                _gradientAnimationHasEnded = value;
                RaisePropertyChanged(() => GradientAnimationHasEnded);
            }
        }

        bool _iconAnimationHasEnded;

        public bool IconAnimationHasEnded
        {
            get
            {
                return _iconAnimationHasEnded;
            }
            set
            {
                _iconAnimationHasEnded = value;
                RaisePropertyChanged(() => IconAnimationHasEnded);
            }
        }

        bool _iconAnimationHasStarted;

        public bool IconAnimationHasStarted
        {
            get
            {
                return _iconAnimationHasStarted;
            }
            set
            {
                _iconAnimationHasStarted = value;
                RaisePropertyChanged(() => IconAnimationHasStarted);
            }
        }

        /// <summary>
        /// This is true when any header sub-text has type "Action". It is computed in SetData and
        /// left untouched when there are no sub-texts.
        /// </summary>
        bool _isActionRequired;

        public bool IsActionRequired
        {
            get
            {
                return _isActionRequired;
            }
            set
            {
                _isActionRequired = value;
                RaisePropertyChanged(() => IsActionRequired);
            }
        }

        /// <summary>
        /// Both toggle commands are rebuilt on every read and differ only in isDelay: this one
        /// passes true, the iOS one passes false.
        /// </summary>
        public IMvxCommand ToggleCellExpansionCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // ParentViewModel must already be set by SetData, or invoking the command
                    // throws.
                    ParentViewModel.ExpandNewItem(this, isDelay: true);
                });
            }
        }

        public IMvxCommand ToggleCellExpansionCommandForIos
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ParentViewModel.ExpandNewItem(this, isDelay: false);
                });
            }
        }

        public void OpenInternalBrowser(string url)
        {
            if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var parameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = url,
                    Title = _localizableStringService.GetStringForKey("TrackYourOrderTitle"),
                    WebViewType = Models.WebViewType.Website
                };

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle());
            }
            else
            {
                _externalBrowserService.OpenUrl(url);
            }
        }

        public TrackYourOrderItemViewModel(ILocalizableStringsService localizableStringsService,
            IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // A new item starts with the gradient and icon hidden, no action required, and the
            // expand/collapse pair at ended true and started false.
            IsGradientVisible = false;
            IsIconVisible = false;
            ExpandOrCollapseHasEnded = true;
            ExpandOrCollapseHasStarted = false;
            IsActionRequired = false;
        }

        public void SetData(TrackYourOrderItem trackYourOrderItem, TrackYourOrderViewModel parentViewModel, bool isIgnoringCollapsedField = false)
        {
            // The parent is stored first because the not-collapsed branch below calls
            // ParentViewModel.ExpandNewItem.
            ParentViewModel = parentViewModel;
            TrackYourOrderItem = trackYourOrderItem;

            // Header and Content must be non-null. They are dereferenced without checks here, and
            // again later for Actions and SubTexts.
            Title = trackYourOrderItem.Header.Title;
            SubTitle = trackYourOrderItem.Header.SubTitle;
            Content = trackYourOrderItem.Content.Description;

            // A null, empty or whitespace StepId leaves the previous value in place instead of
            // clearing it.
            if (!string.IsNullOrWhiteSpace(trackYourOrderItem.StepId))
            {
                StepId = trackYourOrderItem.StepId;
            }

            // A null Id keeps the previous Id, which is 0 on a fresh instance.
            if (trackYourOrderItem.Id != null)
            {
                if (trackYourOrderItem.Id != null)
                    Id = (long)trackYourOrderItem.Id;
            }

            // Only an explicit false expands the item; null or true does nothing. Passing
            // isIgnoringCollapsedField as true suppresses the expansion even when the value is
            // false.
            if (trackYourOrderItem.Collapsed != null)
            {
                if (trackYourOrderItem.Collapsed == false && !isIgnoringCollapsedField)
                {
                    // The expansion is requested before State, ActionItems and SubTextItems are
                    // assigned below.
                    ParentViewModel.ExpandNewItem(this, isDelay: true);
                }
            }

            State = trackYourOrderItem.State;

            var actions = trackYourOrderItem.Content.Actions;

            // With no actions, ActionItems is not reassigned, so a reused instance keeps its
            // earlier buttons and a new one keeps null.
            if (actions != null && actions.Length > 0)
            {
                var actionList = new List<TrackYourOrderItemActionViewModel>();
                var isFirstButton = true;

                foreach (var action in actions)
                {
                    // Each action gets its own instance, built by the MvvmCross IoC container,
                    // which injects the constructor's services.
                    var actionViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderItemActionViewModel>();

                    // The entry point is fixed to TrackYourOrder, so Scheduler, Confirmation and
                    // MeterRead buttons here use full-screen modal presentation. Location and
                    // order id come from the parent passed in, and isFirstButton makes the first
                    // action Primary and the rest Secondary.
                    actionViewModel.SetData(parentViewModel.Location, parentViewModel.OrderId, action, FlowEntryPoint.TrackYourOrder, isFirstButton);

                    actionList.Add(actionViewModel);

                    isFirstButton = false;
                }

                ActionItems = actionList.ToArray();
            }

            var subTexts = trackYourOrderItem.Header.SubTexts;

            if (subTexts != null && subTexts.Length > 0)
            {
                // Any stops at the first match and compares ordinally and case-sensitively. Each
                // sub-text checked before a match must have a non-null Type, or Equals throws. For
                // types [Info, Action] the result is true; for [Info, action] it is false.
                IsActionRequired = subTexts.Any(x => x.Type.Equals("Action"));
                var subTextList = new List<TrackYourOrderItemSubTextViewModel>();

                foreach (var subText in subTexts)
                {
                    // One sub-text view model is created per entry, in array order.
                    var subTextViewModel = Mvx.IoCProvider.IoCConstruct<TrackYourOrderItemSubTextViewModel>();
                    subTextViewModel.SetData(subText);
                    subTextList.Add(subTextViewModel);
                }

                SubTextItems = subTextList.ToArray();
            }
        }

        public void StartGradientAnimation()
        {
            // This only makes the gradient visible; it does not touch GradientAnimationHasStarted
            // or GradientAnimationHasEnded.
            IsGradientVisible = true;
        }

        public void StartIconAnimation()
        {
            // Like the gradient method, this only flips the icon's visibility flag.
            IsIconVisible = true;
        }

    }
}
