/*
 * Refit client for video tutorials, training documents and the app survey; each call posts a plain
 * BaseRequest and returns its own response type.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Videos;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IVideosRemote
{
    [Post("/Videos/GetVideoTutorials")]
    Task<VideosResponse> GetVideoTutorials(BaseRequest request);
        
    [Post("/Videos/GetTrainingDocuments")]
    Task<TrainingDocumentsResponse> GetTrainingDocuments(BaseRequest request);
        
    [Post("/Videos/GetAppSurvey")]
    Task<AppSurveyResponse> GetAppSurvey(BaseRequest request);
}
