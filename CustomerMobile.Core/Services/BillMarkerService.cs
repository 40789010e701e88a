/*
 * Loads bill marker models from JSON files embedded in this assembly, one resource per bill type
 * and page. Each public method passes a fixed manifest resource name to GetBillMarkersFromFile,
 * which reads the whole resource and deserializes a new BillModel on every call.
 */
using System.IO;
using System.Reflection;
using CustomerMobile.Core.Models.WebResponses.UnderstandingYourBill;
using CustomerMobile.Core.Services.Interfaces;
using Newtonsoft.Json;

namespace CustomerMobile.Core.Services
{
	public class BillMarkerService : IBillMarkerService
	{
		public BillMarkerService()
		{
		}

		public BillModel GetFirstBillFirstPageMarkers()
		{
			return GetBillMarkersFromFile("CustomerMobile.Core.FirstBillFirstPageMarkers.json");
		}
		public BillModel GetFirstBillSecondPageMarkers()
		{
			return GetBillMarkersFromFile("CustomerMobile.Core.FirstBillSecondPageMarkers.json");
		}

		public BillModel GetRegularBillFirstPageMarkers()
		{
			return GetBillMarkersFromFile("CustomerMobile.Core.RegularBillFirstPageMarkers.json");
		}
		public BillModel GetRegularBillSecondPageMarkers()
		{
			return GetBillMarkersFromFile("CustomerMobile.Core.RegularBillSecondPageMarkers.json");
		}

		private BillModel GetBillMarkersFromFile(string filename)
		{
			var assembly = typeof(BillMarkerService).GetTypeInfo().Assembly;
			// The name must match the embedded resource exactly; a missing resource returns a null
			// stream and the StreamReader constructor then throws.
			Stream stream = assembly.GetManifestResourceStream(filename);
			string text = "";
			using (var reader = new System.IO.StreamReader(stream))
			{
				text = reader.ReadToEnd();
			}

			return JsonConvert.DeserializeObject<BillModel>(text);
		}
	}
}
