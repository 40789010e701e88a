/*
 * Radio-button row for choosing a saved credit card: SetData shows the card name and number and an
 * expired label for expired cards, and the IsSelected setter refuses to select an expired card.
 * SetData must run before IsSelected is set, because the setter reads CreditCard.
 */
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Models.WebResponses.CreditCard;

namespace CustomerMobile.Core.ViewModels.DirectDebit
{
    public class ChooseCreditCardRadioViewModel : FormRadioButtonLineItemViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;

        public CreditCard CreditCard { get; private set; }

        public override bool IsSelected
        {
            get { return base.IsSelected; }
            set
            {
                // Selecting an expired card stores false but still raises the change, so the bound
                // radio control switches back to unselected.
                if (CreditCard.isExpired & value == true)
                {
                    _isSelected = false;
                }
                else
                {
                    _isSelected = value;
                }
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public ChooseCreditCardRadioViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void SetData(CreditCard creditCard)
        {
            CreditCard = creditCard;
            TitleText = $"{creditCard.CardName} {creditCard.CardNumber}";
            // HideExpired is the inverse of isExpired, so the label text and its visibility always
            // change together.
            ExpiredText = creditCard.isExpired ? _localizableStringsService.GetStringForKey("CreditCardExpiredText") : "";
            HideExpired = !creditCard.isExpired;
        }


        private bool _hideExpired;

        public bool HideExpired
        {
            get
            {
                return _hideExpired;
            }
            set
            {
                _hideExpired = value;
                RaisePropertyChanged(() => HideExpired);
            }
        }

        private string _expiredText;

        public string ExpiredText
        {
            get
            {
                return _expiredText;
            }
            set
            {
                _expiredText = value;
                RaisePropertyChanged(() => ExpiredText);
            }
        }



    }
}
