/*
 * Holds one marker on a bill image: two coordinate pairs, a title and a description, all bindable
 * with change notification. SetData fills these in a single call after the marker is constructed.
 * PerformHtmlAction routes links from the marker's content. Links starting with https open modally
 * in the app's authenticated web view under the localized bill title, and any other link is handed
 * to the external browser service.
 */
using System;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.UnderstandingYourBill
{
    public class BillMarkerViewModel : MvxViewModel
    {
        #region Backing fields

        private readonly IExternalBrowserService _externalBrowserService;
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Two coordinate pairs are kept, a plain one and one prefixed Selected; this class only
        /// stores them and never switches between them itself.
        /// </summary>
        private float _x;
        private float _selectedX;

        private float _y;
        private float _selectedY;

        private string _title;
        private string _description;

        /// <summary>
        /// Written by the inspector's MarkerSelectedCommand when the selection moves; this class
        /// itself only stores it and raises the notification.
        /// </summary>
        private bool _isSelected;

        #endregion

        #region View properties

        public float X
        {
            get => _x;
            set
            {
                _x = value;
                RaisePropertyChanged(() => X);
            }
        }

        public float SelectedX
        {
            get => _selectedX;
            set
            {
                _selectedX = value;
                RaisePropertyChanged(() => SelectedX);
            }
        }

        public float Y
        {
            get => _y;
            set
            {
                _y = value;
                RaisePropertyChanged(() => Y);
            }
        }

        public float SelectedY
        {
            get => _selectedY;
            set
            {
                _selectedY = value;
                RaisePropertyChanged(() => SelectedY);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
        
        #endregion

        #region View setup

        /// <summary>
        /// Assigns each property in turn, so bound views receive six separate change notifications
        /// rather than one.
        /// </summary>
        public void SetData(float xValue, float yValue, float selectedXValue,
            float selectedYValue, string title, string description)
        {
            X = xValue;
            Y = yValue;
            SelectedX = selectedXValue;
            SelectedY = selectedYValue;
            Title = title;
            Description = description;
        }

        #endregion

        #region Constructors

        public BillMarkerViewModel(IExternalBrowserService externalBrowserService, ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            // A null navigation service throws ArgumentNullException here, at construction; the
            // other two services are stored as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        #endregion

        #region HTML Action

        public void PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                var parameter = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = link,
                    Title = _localizableStringsService.GetStringForKey("UnderstandingYourBillTitle"),
                    WebViewType = WebViewType.Website
                };

                // The web view is opened modally through the navigation bundle, and the call is
                // not awaited, so this method returns before the navigation completes.
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, NavigationType.Modal.GetNavigationBundle());
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }

        #endregion
    }
}
