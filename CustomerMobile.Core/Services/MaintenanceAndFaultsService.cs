/*
 * Fetches planned maintenance for the selected account, the current unplanned faults, and the
 * fault details for one location. Each is a GET whose JSON array body is deserialized with
 * Json.NET. Every method returns the array only on a 200 response and null otherwise, logging and
 * swallowing any exception. SelectedMaintenanceService is settable state for other code to share,
 * and no method here reads it.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.MaintenanceAndFaults;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class MaintenanceAndFaultsService : BaseWebService, IMaintenanceAndFaultsService
	{
		public MaintenanceService SelectedMaintenanceService { get; set; }

		public async Task<PlannedMaintenanceResponse[]> GetPlannedMaintenanceListAsync()
		{
			try
			{
				// The selected account number from secure storage goes into the URL template as it
				// is stored, while the faults list call needs no account.
				var accountNumber = _secureStorageService.GetValue("Storage.SelectedAccountNumber");
				var url = string.Format(StringConstants.Web.PlannedMaintenanceUrl, accountNumber);

				var response = await PerformGetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();
				// Deserializing happens before the status check, so a non-200 body that is not a
				// JSON array throws and ends in the catch, which still returns null.
				var modelResponse = JsonConvert.DeserializeObject<PlannedMaintenanceResponse[]>(responseString);

                if (response.StatusCode == HttpStatusCode.OK)
				{
					return modelResponse;
				}

				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}		

		public async Task<CurrentFaultsResponse[]> GetCurrentFaultsListAsync()
		{
			try
			{
				var url = StringConstants.Web.UnPlannedFaultsUrl;
                
				var response = await PerformGetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();
				var modelResponse = JsonConvert.DeserializeObject<CurrentFaultsResponse[]>(responseString);

				if (response.StatusCode == HttpStatusCode.OK)
				{
					return modelResponse;
				}
				return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}

		public async Task<FaultDetailsResponse[]> GetFaultDetailsListAsync(string locationReference)
		{
			try
			{
				
				// locationReference is formatted into the URL without any encoding.
				var url = string.Format(StringConstants.Web.UnPlannedFaultDetailsUrl, locationReference);
				
				var response = await PerformGetAsync(url);
				var responseString = await response.Content.ReadAsStringAsync();

				var modelResponse = JsonConvert.DeserializeObject<FaultDetailsResponse[]>(responseString);
                if (response.StatusCode == HttpStatusCode.OK)
				{
					return modelResponse;
				}
			return null;
			}
			catch (Exception ex)
			{
				LogException(ex);
				return null;
			}
		}

	}
}
