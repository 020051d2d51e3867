/*
 * Builds the HttpClient and RefitSettings that the other services in this document pass to
 * RestService.For. Their proxies therefore share the authenticated handler, the base address from
 * Constants and the Newtonsoft JSON settings.
 */
using System.Net;
using System.Net.Http;
using GalroVex.Mobile.App.Converters;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;

namespace GalroVex.Mobile.App.Services
{
    public class HttpClientService : IHttpClientService
    {
        public HttpClient HttpClient { get; }
        public RefitSettings RefitSettings { get; }

        public HttpClientService()
        {
            AuthenticatedHttpClientHandler authenticatedHttpClientHandler = new AuthenticatedHttpClientHandler();

            // ServicePointManager is process-wide, so this protocol choice of TLS 1.2 or 1.3
            // applies beyond this client.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;         
            
            
            // Decompression is switched on only where the handler reports support for it.
            if(authenticatedHttpClientHandler.SupportsAutomaticDecompression)
                authenticatedHttpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            HttpClient = new HttpClient(authenticatedHttpClientHandler)
            {
                BaseAddress = new System.Uri(Constants.BaseUrl)
            };

            // Property names are written in camel case, and JsonUserRightsConverter is added to
            // the serializer's converter list.
            var _jsonSerializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Converters = { new JsonUserRightsConverter() }
            };
            

            RefitSettings = new RefitSettings()
            {
                Buffered = true,
				ContentSerializer = new NewtonsoftJsonContentSerializer(_jsonSerializerSettings)
            };
        }
    }
}
