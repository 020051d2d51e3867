using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Services
{
    /// <summary>
    /// Handler under the app's one HttpClient: every request carries the API's Basic credentials
    /// (Constants.AuthUser / AuthPassword); the session token itself travels in the request body.
    /// </summary>
    public class AuthenticatedHttpClientHandler : HttpClientHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes($"{Constants.AuthUser}:{Constants.AuthPassword}")));
            return base.SendAsync(request, cancellationToken);
        }
    }
}
