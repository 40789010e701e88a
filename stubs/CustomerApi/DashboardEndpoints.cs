// Part of the customer web API stand-in: the dashboard, accounts and bills. The dashboard of an account (its products,
// balances and bills) is GET api/products/{accountNumber?} in AuthenticationEndpoints; here is the bill PDF that the app
// opens in its web view (Web.ViewBillPdfUrl, with the Bearer headers of HeadersForPdfRequest): the bill is one of the
// customer's balances, found by its billPDFLink.
using System.Text;
using System.Text.Json.Nodes;

namespace CustomerApi
{
    public static class DashboardEndpoints
    {
        public static void Map(ApiServer server, RouteGroupBuilder open, RouteGroupBuilder authorised)
        {
            authorised.MapGet("api/bills/{billId}/pdf", (HttpContext context, string billId) =>
            {
                var account = context.Customer()["accounts"].AsArray().FirstOrDefault(a =>
                    a["dashboard"]?["billSummary"]?["balances"]?.AsArray().Any(b => (string)b["billPDFLink"] == billId) == true);
                if (account == null || billId == Guid.Empty.ToString()) return Results.NotFound();
                return Results.File(Pdf($"Bill {billId} for account {account["accountNumber"]}"), "application/pdf", "Bill.pdf");
            });
        }

        // A one-page PDF showing a line of text.
        static byte[] Pdf(string text)
        {
            var content = $"BT /F1 12 Tf 72 720 Td ({text}) Tj ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                $"<< /Length {content.Length} >>\nstream\n{content}\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
