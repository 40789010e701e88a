/*
 * Backs one expandable casual-usage section of the manage-plan screen. SetData must run first. It
 * stores the selected plan, closes the section, builds one child view model per casual row through
 * the IoC container, and copies the title, subtitle, button label and footer HTML into bindable
 * properties. The open/closed flag drives the button label, so toggling it also refreshes that
 * label. Links tapped in the footer reach PerformHtmlAction, which chooses the in-app web view or
 * the external browser, and the get-more command pushes the add-on purchase screen for the stored
 * plan.
 */
using System;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanCasualUsageViewModel : FormSectionItemViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// SetData recreates this working list on each call. Items receives an array copy of it, so
        /// later changes to the list do not reach the bound view.
        /// </summary>
        private List<ManagePlanCasualDataExpandableItemViewModel> _casualUsageExpandableItemList;
        /// <summary>
        /// This plan is passed to the add-on purchase screen and stays null until SetData runs.
        /// </summary>
        private ManagePlanResponse _selectedMobilePlan;
        private bool _isCellClosed;
        private string _casualUsageTitle;
        private string _casualUsageDescription;
        /// <summary>
        /// This label shows while the section is closed; while it is open the getter returns a
        /// localized close label instead.
        /// </summary>
        private string _casualUsageButtonTitle;
        private string _footerHtmlText;
        private ManagePlanCasualDataExpandableItemViewModel[] _items;

        public bool IsCellClosed
        {
            get
            {
                return _isCellClosed;
            }
            set
            {
                _isCellClosed = value;
                RaisePropertyChanged(() => IsCellClosed);
                // The button label depends on IsCellClosed, so the view is told to re-read it
                // whenever the flag changes.
                RaisePropertyChanged((() => CasualUsageButtonTitle));
            }
        }
        /// <summary>
        /// Each read of this property builds a new command; running it flips the flag through the
        /// setter so both notifications fire.
        /// </summary>
        public IMvxCommand ExpandCellButtonCommand => new MvxCommand(() =>
        {
            IsCellClosed = !_isCellClosed;
        });

        public string CasualUsageTitle
        {
            get => _casualUsageTitle;
            set
            {
                _casualUsageTitle = value;
                RaisePropertyChanged(() => CasualUsageTitle);
            }
        }

        public string CasualUsageDescription
        {
            get => _casualUsageDescription;
            set
            {
                _casualUsageDescription = value;
                RaisePropertyChanged(() => CasualUsageDescription);
            }
        }

        public string CasualUsageButtonTitle
        {
            get
            {
                // An open section shows the close label, for example after one tap from the closed
                // state that SetData leaves; the stored label is returned only while closed.
                if (!IsCellClosed)
                {
                   return _localizableStringsService.GetStringForKey("CloseButtonTitle");
                }
                return _casualUsageButtonTitle;
            }
            set
            {
                _casualUsageButtonTitle = value;
                RaisePropertyChanged(() => CasualUsageButtonTitle);
            }
        }

        public string FooterHtmlText
        {
            get => _footerHtmlText;
            set
            {
                _footerHtmlText = value;
                RaisePropertyChanged(() => FooterHtmlText);
            }
        }

        public ManagePlanCasualDataExpandableItemViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        public IMvxCommand GetMoreTextClickedCommand => new MvxCommand(() =>
        {
            _navigationService.Navigate<ManagePlanBuyAddonViewModel, ManagePlanResponse>(_selectedMobilePlan, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        public void PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                // The in-app page is pushed non-modally under the manage-plan title and asks for
                // no refresh when it closes.
                var viewModelParam = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = link,
                    Title = _localizableStringsService.GetStringForKey("ManageMyPlanPageTitle"),
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false,
                    IsPresentedModally = false
                };

                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(viewModelParam);
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }

        public ManagePlanCasualUsageViewModel(ILocalizableStringsService localizableStringsService, IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void SetData(CasualDataInfo casualDataObject, ManagePlanResponse selectedMobilePlan)
        {
            _selectedMobilePlan = selectedMobilePlan;
            // Each new data set starts with the section closed, so the stored button label is the
            // one shown.
            IsCellClosed = true;
            _casualUsageExpandableItemList = new List<ManagePlanCasualDataExpandableItemViewModel>();
            foreach (CasualRow casualRow in casualDataObject.Rows)
            {
                // Each row gets its own container-built instance so its dependencies are injected;
                // an empty Rows collection leaves Items as an empty array.
                var casualDataExpandCell = Mvx.IoCProvider.IoCConstruct<ManagePlanCasualDataExpandableItemViewModel>();
                casualDataExpandCell.SetData(casualRow);
                _casualUsageExpandableItemList.Add(casualDataExpandCell);
            }
            Items = _casualUsageExpandableItemList.ToArray();

            CasualUsageTitle = casualDataObject.Title;
            CasualUsageDescription = casualDataObject.SubTitle;
            CasualUsageButtonTitle = _localizableStringsService.GetStringForKey("CasualUsageButton");
            FooterHtmlText = casualDataObject.FooterHtml;
        }
    }
}
