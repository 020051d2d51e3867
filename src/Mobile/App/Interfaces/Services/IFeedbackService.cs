/*
 * Declares sending an integer rating with a comment, awaited as a Task.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IFeedbackService
{
    Task SendFeedbackListener(int rate, string comment);
}
