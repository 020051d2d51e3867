/*
 * Exposes an HttpClient together with the RefitSettings used to build Refit API clients.
 */
using Refit;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IHttpClientService
{
    HttpClient HttpClient { get; }

    RefitSettings RefitSettings { get; }
}
