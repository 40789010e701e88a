/*
 * Wraps one feature entry from the what's-new web response as a bindable item for a paged list.
 * SetData copies the title, content, picture URI and notification id from the response model.
 * IsSelected is not touched there and keeps its value until something else sets it.
 */
using CustomerMobile.Core.Models.WebResponses.WhatsNew;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.WhatsNew
{
    public class WhatsNewFeatureViewModel : MvxViewModel
    {
        #region Backing fields

        private readonly ILocalizableStringsService _localizableStringsService;

        private string _title;
        private string _content;
        private string _pictureUri;
        /// <summary>
        /// The parent view model collects this id from every feature and submits the ids when its
        /// screen becomes visible.
        /// </summary>
        private int _notificationID;
        private bool _isSelected;

        #endregion

        #region View Properties

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        
        public string Content
        {
            get => _content;
            set
            {
                _content = value;
                RaisePropertyChanged(() => Content);
            }
        }

        public string PictureUri
        {
            get => _pictureUri;
            set
            {
                _pictureUri = value;
                RaisePropertyChanged(() => PictureUri);
            }
        }

        public int NotificationID
        {
            get => _notificationID;
            set
            {
                _notificationID = value;
                RaisePropertyChanged(() => NotificationID);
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

        #region View Setup

        /// <summary>
        /// Called right after the feature is built through the IoC container. The copied values are
        /// kept rather than the model itself, so later changes to the model do not show here.
        /// </summary>
        public void SetData(WhatsNewFeature feature)
        {
            Title = feature.Title;
            Content = feature.Content;
            PictureUri = feature.PictureUri;
            NotificationID = feature.NotificationID;
        }

        #endregion

        #region Constructors

        public WhatsNewFeatureViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        #endregion
    }
}
