/*
 * Sits in the HttpClient pipeline as a DelegatingHandler over a fresh HttpClientHandler, so every
 * completed response passes through the survey and token services before the caller sees it.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.Services
{
    public class HttpInterceptor : DelegatingHandler
    {
        private ISurveyManagerService _surveyManagerService;
        private ITokenManagerService _tokenManagerService;
        private IDiagnosticsService _diagnosticsService;

        public HttpInterceptor(ISurveyManagerService surveyManagerService, ITokenManagerService tokenManagerService, IDiagnosticsService diagnosticsService) : base(new HttpClientHandler())
        {
            _surveyManagerService = surveyManagerService;
            _tokenManagerService = tokenManagerService;
            _diagnosticsService = diagnosticsService;
        }

        protected async override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);

            // Both hooks run after the response arrives, survey first and then token, and the
            // response is returned unchanged; if the send itself throws, neither hook runs.
            _surveyManagerService.ShowSurveyIfApplicable(response);
            _tokenManagerService.CheckIfTokenExpired(response);

            return response;
        }
    }
}
