/*
 * Holds the signed-in customer's account list, selected account and name in memory, and keeps the
 * selected account number in secure storage so the choice outlives the session. StoreAccount runs
 * after login: it clears cached state, reads accounts and names out of the access token, writes
 * the tokens to storage, then assigns Accounts, whose setter picks the current account from the
 * stored selection. SetCurrentAccount changes the selection and persists it, and
 * ClearCachedAccount empties the in-memory state. Each time a non-null current account is set, the
 * diagnostics user is updated.
 */
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Account;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross;
using MvvmCross.Commands;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class AccountInfoService : BaseWebService, IAccountInfoService
	{
		private AccountV2 _currentAccount;
		private AccountV2[] _accounts;

		public string CustomerState { get; set; }
		public bool HasPendingOrders { get; set; }
		private string _customerName;

		/// <summary>
		/// True while no accounts are loaded, including after ClearCachedAccount sets Accounts to
		/// null.
		/// </summary>
		public bool IsCustomerOnboarding => _accounts == null || _accounts.Length == 0;

		public AccountV2 CurrentAccount
		{
			get => _currentAccount;
			protected set
			{
				_currentAccount = value;
				// Setting null skips the diagnostics update. Storage.CustomerName holds the token
				// subject stored by StoreAccount, and it is passed alongside the display name and
				// the customer number from the token.
				if (CurrentAccount != null)
				{
					_diagnosticsService.SetUser(_secureStorageService.GetValue("Storage.CustomerName"),
						CustomerName, CurrentCustomerNumber);
				}
			}
		}

		public IAuthenticationService _authenticationService;

		public AccountInfoService(IAuthenticationService authenticationService)
        {
			_authenticationService = authenticationService;
        }

		public AccountV2[] Accounts
		{
			get => _accounts;
			set
			{
				_accounts = value;
				if (Accounts != null && Accounts.Length != 0)
				{
					//Default to first account
					CurrentAccount = Accounts.FirstOrDefault();
					// update to the last selected account if any
					var storedSelectedAccount = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
					// Example: with accounts 101 and 202 and 202 stored, 202 is selected; with 303
					// stored, 101 stays selected and 101 is written back so storage matches the
					// current account. The write-back requires the first account to have an
					// AccountNumber, since Value throws otherwise.
					if (storedSelectedAccount != null)
					{
						var selectedDashboardAccount =
							Accounts.Where(x => x.AccountNumber.ToString() == storedSelectedAccount).FirstOrDefault();
						if (selectedDashboardAccount != null)
						{
							CurrentAccount = selectedDashboardAccount;
						}
						else
						{
							//reset to base
							_secureStorageService.Store("Storage.SelectedAccountNumber", CurrentAccount.AccountNumber.Value.ToString());
						}
						
					}
				}
			}
		}

		public void SetCurrentAccount(AccountV2 account)
		{
			CurrentAccount = account;
			_secureStorageService.Store("Storage.SelectedAccountNumber",
				CurrentAccount.AccountNumber.Value.ToString());
		}
		
		public string CustomerName
		{
			get => string.IsNullOrWhiteSpace(_customerName) ? string.Empty : _customerName;
			set => _customerName = value;
		}

		/// <summary>
		/// Falls back from nickname to account name to customer name, and so to an empty string
		/// when none is set.
		/// </summary>
		public string CurrentAccountNickName => CurrentAccount?.AccountNickName ?? CurrentAccountName;

		public string CurrentAccountName => CurrentAccount?.AccountName ?? CustomerName;

		public string CurrentCustomerNumber
		{
			get
			{
				//Try get the user number from the token
				var customerNumber =
					_secureStorageService.GetValue("Storage.AuthenticationToken").ExtractCustomerNumber();
				// Parsed from the stored access token on every read rather than cached, so it
				// follows tokens replaced by renewal.
				if (!string.IsNullOrWhiteSpace(customerNumber))
					return customerNumber;

				return "";
			}
		}

		public bool GetAccountsSummary(bool forceLogoutOnError = true, System.Threading.CancellationToken? ct = null)
		{
			if (!_authenticationService.IsLoggedIn())
				return false;

			// Passes null as the display name, unlike the CurrentAccount setter.
			_diagnosticsService.SetUser(_secureStorageService.GetValue("Storage.CustomerName"), null, CurrentCustomerNumber);

			return true;
		}
		
		private void DisplayAlert(bool forceLogoutOnError)
		{
			_alertService.DisplayAlertWithCompletionBlock(null,
				_localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"),
				_localizableStringsService.GetStringForKey("Ok"), new MvxCommand(() =>
				{
					if (forceLogoutOnError) _authenticationService.DestroyTokenAndForceLogOut(true);
				}));
		}


		public void ClearCachedAccount()
		{
			CustomerState = string.Empty;
			HasPendingOrders = false;
			// Leaves Storage.SelectedAccountNumber untouched, so a later login can restore the
			// same account.
			CurrentAccount = null;
			Accounts = null;
			CustomerName = string.Empty;
		}

		public void StoreAccount(string accessToken, string refreshToken, string webToken, string chatToken, string username = null)
		{
			ClearCachedAccount();

			var subject = accessToken.ExtractSubject();
			var accounts = accessToken.ExtractAccounts();
			var customerName = accessToken.ExtractCustomerName();

			bool doesCurrentSelectedAccountExistInLoginCallResult = false;
			var currentSelectedAccountNumberIfAny =
				_secureStorageService.GetValue("Storage.SelectedAccountNumber");
			// Only checks whether the stored selection still appears among the token's accounts; a
			// match keeps it, otherwise the block below replaces it with the first account's
			// number.
			if (!string.IsNullOrEmpty(currentSelectedAccountNumberIfAny)
			    && accounts != null && accounts.Count > 0)
			{
				//the selected account we might have hnow exists in the token.
				foreach (var account in accounts)
				{
					if (account.AccountNumber.HasValue && currentSelectedAccountNumberIfAny == account.AccountNumber.Value.ToString())
					{
						doesCurrentSelectedAccountExistInLoginCallResult = true;
						break;
					}
				}
			}

			_secureStorageService.Store("Storage.IsUserLoggedInKey", "true");
			_secureStorageService.Store("Storage.AuthenticationToken", accessToken);
			_secureStorageService.Store("Storage.RefreshToken", refreshToken);
			_secureStorageService.Store("Storage.ClientToken", webToken ?? string.Empty);
			_secureStorageService.Store("Storage.ChatToken", chatToken ?? string.Empty);
			_secureStorageService.Store("Storage.CustomerName", subject);

			if (!doesCurrentSelectedAccountExistInLoginCallResult)
			{
				if (accounts != null && accounts.Count > 0)
				{
					//reset since the selected account number we have was not found within login result.
					if (accounts.FirstOrDefault().AccountNumber.HasValue)
					{
						_secureStorageService.Store("Storage.SelectedAccountNumber",
							accounts.FirstOrDefault().AccountNumber.Value.ToString());
					}
				}
			}

			if (!string.IsNullOrEmpty(username))
			{
				_secureStorageService.Store("LastLoggedInUser", username ?? string.Empty);
			}

			if (accounts != null) {
				// Assigned after the storage writes so the Accounts setter finds the updated
				// selected account number and the new Storage.CustomerName; CustomerName is still
				// empty from ClearCachedAccount here and is set only afterwards.
				Accounts = accounts.ToArray ();
			}
			if (!string.IsNullOrWhiteSpace (customerName)) {
				CustomerName = customerName;
			}
		}
	}
}
