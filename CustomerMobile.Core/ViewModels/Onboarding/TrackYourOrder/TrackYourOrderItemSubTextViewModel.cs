/*
 * Holds the text and type of one header sub-text line for a tracking step. SetData copies both
 * values from the response model and leaves them unchanged when given null, so a single instance
 * can be filled once after construction.
 */
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderItemSubTextViewModel : MvxViewModel
    {
        ILocalizableStringsService _localizableStringsService;

        string _title;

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

        string _type;

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                RaisePropertyChanged(() => Type);
            }
        }

        public void SetData(TrackYourOrderItemSubText subtext)
        {
            // A null subtext keeps Title and Type at their previous values, which are null on a
            // new instance, and raises no change notifications.
            if(subtext != null)
            {
                Title = subtext.Text;
                Type = subtext.Type;
            }
        }

        public TrackYourOrderItemSubTextViewModel(ILocalizableStringsService localizableStringService)
        {
            _localizableStringsService = localizableStringService;
        }
    }
}
