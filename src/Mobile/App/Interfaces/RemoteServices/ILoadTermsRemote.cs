/*
 * POSTs form-url-encoded content to /agb and returns the raw response as a string.
 */
using Refit;
using System.Net.Http;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ILoadTermsRemote
{
    [Post("/agb")]
    Task<string> GetAgb(FormUrlEncodedContent urlContent);
}
