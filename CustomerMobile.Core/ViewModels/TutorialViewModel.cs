/*
 * Tutorial screen that shows a localized skip label. When skipped, it stores the app version code
 * under a fixed secure-storage key and then closes.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels
{
    public class TutorialViewModel : BaseModalViewModel
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly ISecureStorageService _secureStorageService;
        readonly IInfoService _infoService;
        string _skipButtonTitle;
        /// <summary>
        /// Read from the info service once, at construction. This is the value stored when the
        /// tutorial is skipped.
        /// </summary>
        string _currentCodeVersion;
        public string SkipButtonTitle
        {
            get
            {
                return _skipButtonTitle;
            }
            set
            {
                _skipButtonTitle = value;
                RaisePropertyChanged(() => SkipButtonTitle);
            }
        }

        public string CurrentCodeVersion
        {
            get
            {
                return _currentCodeVersion;
            }
            set
            {
                _currentCodeVersion = value;
                RaisePropertyChanged(() => CurrentCodeVersion);
            }
        }
        
        public IMvxCommand SkipTutorialButtonCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Both skip commands store the same key and value. They differ only in how
                    // they close: CloseSelf here, DismissModalViews in the iOS variant, both
                    // inherited from the modal base.
                    _secureStorageService.Store("Storage.LastDisplayedTutorialBuildNumber", CurrentCodeVersion);
                    CloseSelf.Execute();
                });
            }
        }

        public IMvxCommand SkipTutorialButtonCommandForIOS
        {
            get
            {
                return new MvxCommand(() =>
                {
                    _secureStorageService.Store("Storage.LastDisplayedTutorialBuildNumber", CurrentCodeVersion);
                    DismissModalViews.Execute();
                });
            }
        }

        public TutorialViewModel(ILocalizableStringsService localizableStringsService, ISecureStorageService secureStorageService, IInfoService infoService)
        {
            _localizableStringsService = localizableStringsService;
            _secureStorageService = secureStorageService;
            _infoService = infoService;
            SkipButtonTitle = _localizableStringsService.GetStringForKey("SkipTutorialButtonTitle");
            // Set before any skip command can run, so the stored value is never taken before this
            // assignment.
            CurrentCodeVersion = _infoService.AppVersionCode;
        }
    }
}
