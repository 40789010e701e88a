/*
 * Wraps one internet top-up pack as a radio-button line, filled entirely in the constructor: the
 * description becomes the title, and a present cost, formatted as currency, becomes the value
 * text.
 */
using CustomerMobile.Core.Models.WebResponses.TopUp;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Internet
{
    public class InternetTopUpPackViewModel : FormRadioButtonLineItemViewModel
    {
        private TopUpPack _topUpPack;

        public TopUpPack TopUpPack
        {
            get
            {
                return _topUpPack;
            }
            set
            {
                _topUpPack = value;
                RaisePropertyChanged(() => TopUpPack);
            }
        }

        /// <summary>
        /// The top-up screen creates this directly with new rather than through the container, and
        /// topUpPack must be non-null.
        /// </summary>
        public InternetTopUpPackViewModel(TopUpPack topUpPack)
        {
            TopUpPack = topUpPack;
            TitleText = topUpPack.Description;
            if (topUpPack.Cost.HasValue)
            {
                ValueText = topUpPack.Cost.Value.ToCurrencyString(true);
            }
        }
    }
}
