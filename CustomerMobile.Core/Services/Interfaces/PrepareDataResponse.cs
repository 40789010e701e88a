/*
 * Counts as successful exactly when WhatsNew is not null, so an empty string still counts as
 * success.
 */
namespace CustomerMobile.Core.Services.Interfaces
{
	public class PrepareDataResponse
	{
		public bool IsSuccessful => WhatsNew != null;

		public string WhatsNew { get; set; }
	}
}
