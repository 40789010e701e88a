/*
 * Drives a modal "pay your bill" form. When the form appears, it loads payment settings and then
 * builds up to three form sections: a balance summary, an amount to pay, and ways to pay. The
 * amount section is either a single amount entry or a list of server payment options plus an
 * enter-amount row, and GetPaymentAmount reads whichever one was built. Each pay command first
 * checks that the amount is in range, then warns if the amount is below the minimum for
 * reinstating the prompt payment discount. The credit card path then offers saved cards, confirms
 * the surcharge and pays; the bank transfer path opens the bank account details screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.CreditCard;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Form.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
namespace CustomerMobile.Core.ViewModels.Payment
{
	/// <summary>
	/// Receives a bool navigation parameter through Prepare, and rebuilds Sections on each
	/// InitializeOnAppearing unless maintenance is detected.
	/// </summary>
	public class PaymentSummaryViewModel : BaseModalFormViewModel, IMvxViewModel<bool>, IMvxViewModel
	{
		private ISettingsService _settingsService;

		private IProductService _productService;

		private ILocalizableStringsService _localizableStringsService;

		private FormAmountEntryViewModel _amountEntryViewModel;

		private FormPaymentOptionsViewModel _paymentOptionsViewModel;

		private IAlertService _alertService;

		private IPaymentService _paymentService;

		private ILoadingAnimationService _loadingAnimationService;

		private ICreditCardService _creditCardService;

		private IPickerDialogService _pickerDialogService;

		/// <summary>
		/// Set by Prepare; when true, CreatePaymentSectionItems prefills the amount with the
		/// reinstate minimum instead of the current balance.
		/// </summary>
		private bool _isOriginPromptPaymentDiscountButton;

		private Core.Models.WebResponses.Settings.PaymentSettings _paymentSettings;

		private readonly IMvxNavigationService _navigationService;

		/// <summary>
		/// Lowest payment that reinstates the discount, less the discounts already reinstated. It
		/// stays null unless both source values exist, and while null no discount warning is shown.
		/// </summary>
		private decimal? _minimumReinstatePpdAmount;

		/// <summary>
		/// Must run before sections are built, because CreatePaymentSectionItems reads the stored
		/// flag.
		/// </summary>
		public void Prepare(bool isOriginPromptPaymentDiscountButton)
		{
			_isOriginPromptPaymentDiscountButton = isOriginPromptPaymentDiscountButton;
		}

		public override async Task InitializeOnAppearing()
		{
			await base.InitializeOnAppearing();
			// Settings are awaited first because CreateOptionSectionItems reads _paymentSettings
			// to decide whether to offer a bank transfer.
			await LoadPaymentSettings();
			// During maintenance Sections are left unset, so no amount view model exists for
			// GetPaymentAmount to read.
			if (!(await CheckAndHandleDownForMaintenance()))
			{
				Sections = CreateSections();
			}
		}

		public PaymentSummaryViewModel(IProductService productService, ILocalizableStringsService localizableStringsService, IAlertService alertService, IPaymentService paymentService, ILoadingAnimationService loadingAnimationService, ICreditCardService creditCardService, IPickerDialogService pickerDialogService, ISettingsService settingsService, IMvxNavigationService navigationService)
		{
			_settingsService = settingsService;
			_productService = productService;
			_localizableStringsService = localizableStringsService;
			_alertService = alertService;
			_paymentService = paymentService;
			_loadingAnimationService = loadingAnimationService;
			_creditCardService = creditCardService;
			_pickerDialogService = pickerDialogService;
			_navigationService = ((navigationService != null) ? navigationService : throw new ArgumentNullException("navigationService"));
			Title = _localizableStringsService.GetStringForKey("PaymentPayYourBillTitle");
			// Worked example: a minimum of 150 with 20 already reinstated gives a minimum
			// reinstate amount of 130.
			if (_productService.ReinstatePromptPaymentDiscountBalance != null && _productService.ReinstatedPromptPaymentDiscountsTotal.HasValue)
			{
				_minimumReinstatePpdAmount = _productService.ReinstatePromptPaymentDiscountBalance.MinimumPaymentForPPDReinstate - _productService.ReinstatedPromptPaymentDiscountsTotal.Value;
			}
		}

		/// <summary>
		/// Builds the sections in display order. Only one of _amountEntryViewModel and
		/// _paymentOptionsViewModel is assigned here, depending on whether the balance summary has
		/// payment options.
		/// </summary>
		private FormSectionViewModel[] CreateSections()
		{
			FormSectionViewModel formSectionViewModel = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
			formSectionViewModel.Items = CreateSummarySectionItems();
			formSectionViewModel.HeaderText = _localizableStringsService.GetStringForKey("PaymentBalanceSummarySectionHeader");
			FormSectionViewModel formSectionViewModel2 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
			if (_productService.BalanceSummary.PaymentOptions != null && _productService.BalanceSummary.PaymentOptions.Length != 0)
			{
				formSectionViewModel2.Items = CreatePaymentSectionSelectableItems();
				formSectionViewModel2.HeaderText = _localizableStringsService.GetStringForKey("PaymentAmountSectionHeader");
				formSectionViewModel2.SubHeaderText = _localizableStringsService.GetStringForKey("PaymentOptionChooseFromFollowing");
			}
			else
			{
				formSectionViewModel2.Items = CreatePaymentSectionItems();
				formSectionViewModel2.HeaderText = _localizableStringsService.GetStringForKey("PaymentAmountSectionHeader");
			}
			FormSectionViewModel formSectionViewModel3 = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
			formSectionViewModel3.Items = CreateOptionSectionItems();
			formSectionViewModel3.HeaderText = _localizableStringsService.GetStringForKey("PaymentOptionsSectionHeader");
			List<FormSectionViewModel> list = new List<FormSectionViewModel>();
			// The summary section is dropped when it has no rows; the amount and pay-with sections
			// are always added.
			if (formSectionViewModel.Items.Length != 0)
			{
				list.Add(formSectionViewModel);
			}
			list.Add(formSectionViewModel2);
			list.Add(formSectionViewModel3);
			return list.ToArray();
		}

		/// <summary>
		/// Returns an empty array when there are no balances. Otherwise it lists overdue rows
		/// first, followed by one row for each earlier unpaid balance.
		/// </summary>
		private FormSectionItemViewModel[] CreateSummarySectionItems()
		{
			List<FormSectionItemViewModel> list = new List<FormSectionItemViewModel>();
			Core.Models.WebResponses.Dashboard.Balance[] balances = _productService.BalanceSummary.Balances;
			if (balances == null)
			{
				return list.ToArray();
			}
			// Only the first balance flagged both overdue and shown as overdue is used; any
			// further overdue balances produce no rows.
			Core.Models.WebResponses.Dashboard.Balance balance = balances.Where((Core.Models.WebResponses.Dashboard.Balance x) => x.IsOverdue == true && x.ShowOverdue == true).FirstOrDefault();
			if (balance != null && balance.Amount.HasValue)
			{
				FormLineItemViewModel item;
				decimal? amount;
				if (balance.Amount.HasValue)
				{
					item = new FormLineItemViewModel
					{
						TitleText = _localizableStringsService.GetStringForKey("PaymentOverdueCharges"),
						ValueText = balance.Amount.Value.ToCurrencyString(true)
					};
					list.Add(item);
				}
				// The discount row is added only inside the overdue branch, so reinstated
				// discounts are not shown when nothing is overdue.
				if (_productService.ReinstatedPromptPaymentDiscountsTotal.HasValue)
				{
					item = new FormLineItemViewModel();
					item.TitleText = _localizableStringsService.GetStringForKey("PaymentPromptPaymentDiscountReallowed");
					amount = _productService.ReinstatedPromptPaymentDiscountsTotal;
					// The reinstated total is shown as a deduction by prefixing a minus sign to
					// its currency string.
					item.ValueText = string.Format("-{0}", amount.Value.ToCurrencyString(true));
					list.Add(item);
				}
			}
			// Takes balances that are neither overdue nor the latest bill; a balance where either
			// flag is null or true is skipped.
			foreach (Core.Models.WebResponses.Dashboard.Balance item2 in from x in balances
				where x.IsOverdue == false && x.IsLatestBill == false
				select x)
			{
				// The title gains the due date converted to New Zealand time as dd/MM/yyyy. With
				// no due date only the label is shown, and with no amount the value is empty.
				list.Add(new FormLineItemViewModel
				{
					TitleText = ((!item2.DueDate.HasValue) ? _localizableStringsService.GetStringForKey("AccountDue") : string.Format("{0} {1}", _localizableStringsService.GetStringForKey("AccountDue"), item2.DueDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy"))),
					ValueText = ((!item2.Amount.HasValue) ? string.Empty : item2.Amount.Value.ToCurrencyString(true))
				});
			}
			return list.ToArray();
		}

		/// <summary>
		/// Prefills the amount entry. Worked example: a balance of 200 with 20 reinstated, not
		/// opened from the discount button, gives 180, which is shown as "180.00". Opened from the
		/// button with a minimum of 130, it gives 130 with no further subtraction, because the
		/// constructor already removed the reinstated total.
		/// </summary>
		private FormSectionItemViewModel[] CreatePaymentSectionItems()
		{
			bool useMinimumReinstateAmount = _isOriginPromptPaymentDiscountButton && _minimumReinstatePpdAmount.HasValue;
			decimal amountToPay = (useMinimumReinstateAmount ? _minimumReinstatePpdAmount.Value : ((!_productService.BalanceSummary.CurrentBalance.HasValue) ? decimal.Zero : _productService.BalanceSummary.CurrentBalance.Value));
			if (!useMinimumReinstateAmount && _productService.ReinstatedPromptPaymentDiscountsTotal.HasValue)
			{
				amountToPay -= _productService.ReinstatedPromptPaymentDiscountsTotal.Value;
			}
			// The entry is stored in _amountEntryViewModel as the array is built, so
			// GetPaymentAmount later reads what the user typed. A zero or negative amount leaves
			// the entry blank.
			return new FormSectionItemViewModel[1]
			{
				(_amountEntryViewModel = new FormAmountEntryViewModel
				{
					HeadingText = _localizableStringsService.GetStringForKey("PaymentEnterAmountToPay"),
					EntryValue = ((amountToPay > decimal.Zero) ? amountToPay.ToString("0.00", new CultureInfo("en-NZ")) : string.Empty)
				})
			};
		}

		/// <summary>
		/// Maps each server payment option to a row; an option whose amount is missing or not
		/// positive shows "0". A free enter-amount row is appended last, and the first server
		/// option starts selected.
		/// </summary>
		private FormSectionItemViewModel[] CreatePaymentSectionSelectableItems()
		{
			MvxObservableCollection<IFormPaymentOption> mvxObservableCollection = new MvxObservableCollection<IFormPaymentOption>(from s in _productService.BalanceSummary.PaymentOptions
				select new FormPaymentOptionItemViewModel
				{
					SubText = s.Subtext,
					Value = ((!s.Amount.HasValue || !(s.Amount.Value > decimal.Zero)) ? "0" : s.Amount.Value.ToCurrencyString(true)),
					Title = s.Description
				});
			mvxObservableCollection.Add(new FormPaymentOptionAmountEntryViewModel
			{
				Title = _localizableStringsService.GetStringForKey("PaymentOptionEnterAmount"),
				Value = string.Empty
			});
			_paymentOptionsViewModel = new FormPaymentOptionsViewModel
			{
				PaymentOptions = mvxObservableCollection
			};
			if (_paymentOptionsViewModel.PaymentOptions.FirstOrDefault() != null)
			{
				_paymentOptionsViewModel.PaymentOptions.First().IsSelected = true;
			}
			return new FormSectionItemViewModel[1] { _paymentOptionsViewModel };
		}

		/// <summary>
		/// Credit card is always offered, with the surcharge value inserted into the localized
		/// subtitle. Bank transfer is offered only when settings loaded and banking is authorised.
		/// </summary>
		private FormSectionItemViewModel[] CreateOptionSectionItems()
		{
			List<FormSectionItemViewModel> list = new List<FormSectionItemViewModel>();
			list.Add(new FormActionLineItemViewModel
			{
				TitleText = _localizableStringsService.GetStringForKey("PaymentPayWithCreditCard"),
				SubtitleText = string.Format(_localizableStringsService.GetStringForKey("PaymentSurchargeApplies"), _productService.Surcharge),
				Action = PayWithCreditCardConfirmationCommand
			});
			if (_paymentSettings != null && _paymentSettings.IsBankingActionAuthorised)
			{
				list.Add(new FormActionLineItemViewModel
				{
					TitleText = _localizableStringsService.GetStringForKey("PaymentOneOffBankTransfer"),
					Action = PayWithBankTransferCommand
				});
			}
			return list.ToArray();
		}

		/// <summary>
		/// A new command is created on each read. It runs amount validation, then the discount
		/// check, and only then fetches saved cards.
		/// </summary>
		private IMvxCommand PayWithCreditCardConfirmationCommand
		{
			get
			{
				return new MvxCommand(delegate
				{
					if (ValidateAmount(GetPaymentAmount()))
					{
						ValidateReinstatePromptPaymentDiscount(new MvxCommand(async delegate
						{
							await GetSavedCreditCardsAsync();
						}));
					}
				});
			}
		}

		/// <summary>
		/// Returns quietly when the connection check fails. A null card array is handled as an API
		/// failure, while an empty array goes straight to a new-card payment after the surcharge
		/// dialog.
		/// </summary>
		private async Task GetSavedCreditCardsAsync()
		{
			if (!_creditCardService.CheckConnection())
			{
				return;
			}
			_loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
			CreditCard[] creditCards = await _creditCardService.GetAllCreditCards();
			_loadingAnimationService.Stop();
			if (creditCards != null && creditCards.Count() > 0)
			{
				CreditCardPickerItem enterNewCardPickerItem = new CreditCardPickerItem();
				// Adds one picker item for each saved card, then the empty "enter new card" item
				// last. The selection is told apart by reference comparison with that item.
				List<CreditCardPickerItem> list = creditCards.Select((CreditCard x) => new CreditCardPickerItem(x)).ToList();
				list.Add(enterNewCardPickerItem);
				_pickerDialogService.ShowPickerDialog(list.ToArray(), new MvxCommand<IPickerItem>(delegate(IPickerItem pickerItem)
				{
					bool payWithNewCard = pickerItem == enterNewCardPickerItem;
					// Assumes every picker item is a CreditCardPickerItem; the Id is used only
					// when a saved card was chosen.
					int? creditCardId = ((CreditCardPickerItem)pickerItem).Id;
					ShowSurchargeDialog(new MvxCommand(async delegate
					{
						if (payWithNewCard)
						{
							await PayWithCreditCardAsync();
						}
						else
						{
							await PayWithSavedCreditCardAsync(creditCardId.Value);
						}
					}));
				}));
			}
			else if (creditCards == null)
			{
				if (!(await CheckAndHandleDownForMaintenance()))
				{
					_alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
				}
			}
			else
			{
				ShowSurchargeDialog(new MvxCommand(async delegate
				{
					await PayWithCreditCardAsync();
				}));
			}
		}

		/// <summary>
		/// Worked example: paying 180 with a 1.5 surcharge gives 180 * 1.5 / 100 = 2.70. Math.Round
		/// uses banker's rounding, so 2.705 would round to 2.70. The percentage is shown with one
		/// decimal in en-NZ format.
		/// </summary>
		private void ShowSurchargeDialog(MvxCommand paymentCommand)
		{
			decimal surchargeAmount = Math.Round(GetPaymentAmount() * _productService.Surcharge / 100m, 2);
			_alertService.DisplayConfirmationWithCompletionBlock(null, string.Format(_localizableStringsService.GetStringForKey("PaymentConfirmationDialog"), surchargeAmount.ToCurrencyString(true), _productService.Surcharge.ToString("N1", new CultureInfo("en-NZ"))), _localizableStringsService.GetStringForKey("AlertContinueButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), paymentCommand);
		}

		/// <summary>
		/// Requests a hosted payment URL for the current amount; a null or whitespace URL counts as
		/// failure.
		/// </summary>
		private async Task PayWithCreditCardAsync()
		{
			_loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
			string paymentUrl = await _paymentService.GetPaymentUrlAsync(GetPaymentAmount());
			_loadingAnimationService.Stop();
			if (!string.IsNullOrWhiteSpace(paymentUrl))
			{
				PaymentWebViewModelParameter param = new PaymentWebViewModelParameter
				{
					UrlString = paymentUrl,
					Title = _localizableStringsService.GetStringForKey("PaymentWebViewTitle")
				};
				await _navigationService.Navigate<PaymentWebViewModel, PaymentWebViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
			}
			else if (!(await CheckAndHandleDownForMaintenance()))
			{
				_alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
			}
		}

		/// <summary>
		/// Charges the saved card directly. On success it pushes the success screen, which is told
		/// the payment type was credit card.
		/// </summary>
		private async Task PayWithSavedCreditCardAsync(int savedCreditCardId)
		{
			_loadingAnimationService.Start(_localizableStringsService.GetStringForKey("PaymentProcessing"));
			bool isPaymentSuccessful = await _paymentService.PayWithSavedCreditCardAsync(GetPaymentAmount(), savedCreditCardId);
			_loadingAnimationService.Stop();
			if (isPaymentSuccessful)
			{
				PaymentSuccessViewModelParameter param = new PaymentSuccessViewModelParameter
				{
					AppLinkType = AppLinkType.Settings,
					PaymentType = PaymentType.CreditCard
				};
				await _navigationService.Navigate<PaymentSuccessViewModel, PaymentSuccessViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
			}
			else if (!(await CheckAndHandleDownForMaintenance()))
			{
				_alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"));
			}
		}

		/// <summary>
		/// The amount is read once and reused. With no saved bank account number the screen opens
		/// in New mode behind a direct debit confirmation; otherwise it opens in Edit mode straight
		/// away.
		/// </summary>
		private IMvxCommand PayWithBankTransferCommand
		{
			get
			{
				return new MvxCommand(delegate
				{
					decimal paymentAmount = GetPaymentAmount();
					if (ValidateAmount(paymentAmount))
					{
						ValidateReinstatePromptPaymentDiscount(new MvxCommand(delegate
						{
							if (_paymentService.CheckConnection())
							{
								// A null _paymentSettings also yields New, because the
								// null-conditional gives a null account number.
								BankAccountViewType bankAccountViewType = (string.IsNullOrWhiteSpace(_paymentSettings?.BankAccountNumber) ? BankAccountViewType.New : BankAccountViewType.Edit);
								if (bankAccountViewType == BankAccountViewType.New)
								{
									_alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("DirectDebitWarningPaymentSummary"), _localizableStringsService.GetStringForKey("AlertConfirmButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), CreateGoToBankTransferScreenCommand(paymentAmount.ToCurrencyString(true), bankAccountViewType));
								}
								else
								{
									CreateGoToBankTransferScreenCommand(paymentAmount.ToCurrencyString(true), bankAccountViewType).Execute();
								}
							}
						}));
					}
				});
			}
		}

		/// <summary>
		/// Wraps navigation in a command so it can serve as the confirmation's completion action.
		/// The amount is passed as a formatted currency string, not as a decimal.
		/// </summary>
		private IMvxCommand CreateGoToBankTransferScreenCommand(string inputAmountString, BankAccountViewType bankAccountViewType)
		{
			return new MvxCommand(delegate
			{
				BankAccountDetailsViewModelParameter navigationParameter = new BankAccountDetailsViewModelParameter
				{
					PaymentAmount = inputAmountString,
					BankAccountViewType = bankAccountViewType,
					IsPresentedModally = false
				};
				_navigationService.Navigate<BankAccountDetailsViewModel, BankAccountDetailsViewModelParameter>(navigationParameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
			});
		}

		/// <summary>
		/// Both bounds are exclusive: 0 and 1,000,000 are rejected, while 0.01 and 999,999.99 pass.
		/// An alert is shown on rejection.
		/// </summary>
		private bool ValidateAmount(decimal amount)
		{
			bool isValidAmount = amount > decimal.Zero && amount < 1000000m;
			if (!isValidAmount)
			{
				_alertService.DisplayAlert(null, _localizableStringsService.GetStringForKey("PaymentPleaseEnterValidAmount"), _localizableStringsService.GetStringForKey("AlertOkText"));
			}
			return isValidAmount;
		}

		/// <summary>
		/// Worked example: with a minimum of 130, paying 100 shows a warning and the action runs
		/// only if the user confirms. Paying 130 or more, or having no minimum, runs the action at
		/// once.
		/// </summary>
		private void ValidateReinstatePromptPaymentDiscount(MvxCommand action)
		{
			if (_minimumReinstatePpdAmount.HasValue && GetPaymentAmount() < _minimumReinstatePpdAmount)
			{
				_alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("PaymentPromptPaymentDiscountWarning"), _localizableStringsService.GetStringForKey("AlertOkText"), _localizableStringsService.GetStringForKey("Cancel"), action);
			}
			else
			{
				action.Execute();
			}
		}

		private async Task LoadPaymentSettings()
		{
			// Can replace a loading animation that is already running. The animation is not
			// stopped if the view went to the background while awaiting.
			_loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), overrideIfAlreadyRunning: true);
			// May leave settings null; both CreateOptionSectionItems and the bank transfer command
			// allow for that.
			_paymentSettings = await _settingsService.GetPaymentSettings();
			if (!base.ViewEnteredBackground)
			{
				_loadingAnimationService.Stop();
			}
		}

		/// <summary>
		/// Prefers the typed amount entry and otherwise takes the selected payment option's amount,
		/// matching whichever section CreateSections built.
		/// </summary>
		private decimal GetPaymentAmount()
		{
			if (_amountEntryViewModel != null)
			{
				return _amountEntryViewModel.EntryDecimal;
			}
			return _paymentOptionsViewModel.GetSelectedAmount();
		}
	}
}
