/*
 * Declares fetching video tutorials and training documents, plus GetAppSurvey, which returns no
 * value.
 */
using GalroVex.Shared.Models.Videos;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IVideosService
{
    Task<VideosResponse> GetVideoTutorials();

    Task<TrainingDocumentsResponse> GetTrainingDocuments();
    
    Task GetAppSurvey();
}
