/*
 * A radio-button row for one LPG top-up option. It keeps the option for the parent form and shows
 * its description as the title. The formatted cost is shown only when one is present; otherwise
 * ValueText is left untouched here.
 */
using CustomerMobile.Core.Models.WebResponses.LpgTopUp;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Lpg
{
    public class LpgTopUpPackViewModel : FormRadioButtonLineItemViewModel
    {
        private GetLpgOptionsResponse _topUpPack;
        public GetLpgOptionsResponse TopUpPack { get => _topUpPack;
            set
            {
                _topUpPack = value;
                RaisePropertyChanged(() => TopUpPack);
            }
        }

        public LpgTopUpPackViewModel(GetLpgOptionsResponse topUpPack)
        {
            TopUpPack = topUpPack;
            TitleText = topUpPack.Description;
            if (topUpPack.Cost != null)
            {
                ValueText = topUpPack.Cost.Value.ToCurrencyString();
            }
        }
    }
}
