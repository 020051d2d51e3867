/*
 * Refit client that POSTs a HelpSupportRequest and returns nothing beyond completion.
 */
using GalroVex.Shared.Models.HelpSupport;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IHelpSupportRemote
{
    [Post("/HelpSupport/SubmitHelpSupportRequest")]
    Task SubmitHelpSupportRequest(HelpSupportRequest request);
}
