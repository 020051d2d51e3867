/*
 * Declares submitting a HelpSupportRequest asynchronously, with no result beyond task completion.
 */
using GalroVex.Shared.Models.HelpSupport;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IHelpSupportService
{
    Task SubmitHelpSupportRequest(HelpSupportRequest request);
}
