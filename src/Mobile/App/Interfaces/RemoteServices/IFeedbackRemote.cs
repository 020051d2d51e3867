/*
 * Refit client that POSTs a FeedbackRequest and reads no result back.
 */
using GalroVex.Shared.Models.Form;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IFeedbackRemote
{
    [Post("/Forms/SendFeedback")]
    Task SendFeedback(FeedbackRequest request);
}
