/*
 * Builds picker entries for payment cards: a saved card shows its name and number and keeps its
 * id, while the parameterless form has no id and shows a localized new-card prompt.
 */
using MvvmCross;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.CreditCard;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Payment
{
    public class CreditCardPickerItem : IPickerItem
    {
        public int? Id { get; private set; }

        public string Name { get; set; }

        public CreditCardPickerItem(CreditCard creditCard)
        {
            Id = creditCard.UserCreditCardId;
            Name = string.Format("{0} {1}", creditCard.CardName, creditCard.CardNumber);
        }

        /// <summary>
        /// Id stays null here, which is what separates the enter-new-card entry from saved cards.
        /// The label comes from the IoC container, so a provider must already be set up when this
        /// runs.
        /// </summary>
        public CreditCardPickerItem()
        {
            Name = Mvx.IoCProvider.Resolve<ILocalizableStringsService>().GetStringForKey("PaymentPickerEnterNewCreditCard");
        }
    }
}
