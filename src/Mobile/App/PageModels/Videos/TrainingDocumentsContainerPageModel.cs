/*
 * Builds the training documents list each time the page appears: a driver handbook entry first,
 * then section headers and document entries taken in order from the videos service. Entries
 * without a video id act as section headers and are shown only when the next entry is a document.
 * Tapping the handbook opens a browser on the handbook catalog in the user's language, falling
 * back to English; tapping a document pushes the login popup with that document. Both taps log an
 * analytics click event.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using GalroVex.Shared.Models.Videos;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels.Cells;

namespace GalroVex.Mobile.App.PageModels.Videos;

public class TrainingDocumentsContainerPageModel : BasePageModel
{
    private readonly IVideosService _videosService;

    public ObservableCollection<ICellViewModel> ListItems
    {
        get => _videoList;
        set
        {
            if (Equals(_videoList, value))
            {
                return;
            }

            _videoList = value;
            RaisePropertyChanged(nameof(ListItems));
        }
    }

    /// <summary>
    /// Starts empty so ListItems can be cleared and appended to before any service response.
    /// </summary>
    private ObservableCollection<ICellViewModel> _videoList = new();

    public TrainingDocumentsContainerPageModel(
        IVideosService videosService)
    {
        _videosService = videosService;
    }

    protected override async Task OnViewAppeared()
    {
        await base.OnViewAppeared();

        try
        {
            // The busy UI is prepared before the call and always finished, and any exception is
            // passed to HandleException.
            PrepareServiceCallUi();

            await GetTrainingDocuments();
        }
        catch (Exception ex)
        {
            await HandleException(
                ex,
                true);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    private async Task GetTrainingDocuments()
    {
        var trainingDocuments = (await _videosService.GetTrainingDocuments())
            .TrainingDocumentsList;
        var trainingDocumentsLength = trainingDocuments.Count;

        // An empty response returns before clearing, so items from an earlier load stay on screen.
        if (trainingDocumentsLength == 0)
        {
            return;
        }

        // Cleared on every load so repeated appearances do not duplicate entries.
        ListItems.Clear();

        var trainingDocumentsCellViewModel = new TrainingDocumentsCellViewModel()
        {
            Title = TranslationsService.Translate("fahrerhandbuch"),
            ItemCommand = new Command(async () =>
            {
                await GoToDriverHandbook();
            }),
            Margin = new Thickness(
                5,
                10,
                5,
                5)
        };
        // The handbook cell comes first whenever the service returns at least one entry.
        ListItems.Add(trainingDocumentsCellViewModel);

        for (var i = 0; i < trainingDocumentsLength; i++)
        {
            var videoId = trainingDocuments[i].VideoId;
            var videoWebKey = trainingDocuments[i].VideoWebKey;
            var videoName = trainingDocuments[i].VideoName;

            // Example: header A, doc 1, header B, header C, doc 2 gives handbook, A, doc 1, C, doc
            // 2; B is skipped because the entry after it is another header.
            if (string.IsNullOrEmpty(videoId))
            {
                // A trailing header has nothing after it, and since it is the last index,
                // returning simply ends the loop.
                if (i == trainingDocumentsLength - 1)
                {
                    return;
                }
                else if (!string.IsNullOrEmpty(trainingDocuments[i + 1].VideoId))
                {
                    // IsLastInSequence is false here, because this branch is only reached when i
                    // is below the last index.
                    var headerCellViewModel = new HeaderCellViewModel()
                    {
                        Title = videoName,
                        IsLastInSequence = i == trainingDocumentsLength - 1,
                        Margin = 5
                    };

                    ListItems.Add(headerCellViewModel);
                }
            }
            else
            {
                // A fresh Video per iteration, so each cell's command opens its own document.
                var trainingDocument = new Video()
                {
                    VideoId = videoId,
                    VideoWebKey = videoWebKey,
                    VideoName = videoName
                };
                var trainingDocumentsCell = new TrainingDocumentsCellViewModel()
                {
                    Title = videoName,
                    VideoId = videoId,
                    VideoWebKey = videoWebKey,
                    ItemCommand = new Command(async () =>
                    {
                        await GoToTrainingDocument(trainingDocument);
                    }),
                    Margin = 5,
                    IsLastInSequence = i == trainingDocumentsLength - 1
                };

                ListItems.Add(trainingDocumentsCell);
            }
        }
    }

    private async Task GoToDriverHandbook()
    {
        try
        {
            PrepareServiceCallUi();
            // The stored language code is mapped to a supported handbook language before it is put
            // into the link.
            string userLanguage = await SettingsRepository.GetLanguageCode();
            userLanguage = GetDriverHandbookLanguage(userLanguage);

            // Replace swaps every occurrence of "language" in the link, both the path segment and
            // the suffix after the page fragment, so DE ends up in both places.
            await Browser.OpenAsync(
                "https://catalog.example/catalog/HANDBOOK_CATALOG/language/index.aspx?catalog=Fahrer-Handbuch#page_1language".Replace
                    (
                        "language",
                        userLanguage
                    ),
                new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Show,
                    PreferredToolbarColor = Color.FromRgb(
                        0,
                        82,
                        158)
                });

            // Logged only after the browser call returns without throwing.
            App.Firebase.LogEvent(
                "MELVINEX_action_video_click",
                new Parameter(
                    "MELVINEX_video_name",
                    "fahrerhandbuch")
            );
        }
        catch (Exception ex)
        {
            await HandleException(
                ex,
                true);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    private async Task GoToTrainingDocument(
        Video trainingDocument)
    {
        // VideoTutorialsLoginPopUpPageModel.Init reads the document from index 0 of this array.
        object[] initData = {
            trainingDocument
        };
        await CoreMethods.PushPageModel<VideoTutorialsLoginPopUpPageModel>(
            initData,
            true);

        // Logged with the document's web key after the popup push completes.
        App.Firebase.LogEvent(
            "MELVINEX_action_video_click",
            new Parameter(
                "MELVINEX_video_name",
                trainingDocument.VideoWebKey)
        );
    }

    /// <summary>
    /// Returns the code unchanged if it is one of the 18 listed upper-case codes; anything else,
    /// including lower-case codes or null, becomes EN.
    /// </summary>
    private string GetDriverHandbookLanguage(
        string userLanguage)
    {
        string driverHandbookLanguage = null;

        switch (userLanguage)
        {
            case "BG":
                driverHandbookLanguage = userLanguage;
                break;
            case "CS":
                driverHandbookLanguage = userLanguage;
                break;
            case "DE":
                driverHandbookLanguage = userLanguage;
                break;
            case "EN":
                driverHandbookLanguage = userLanguage;
                break;
            case "ES":
                driverHandbookLanguage = userLanguage;
                break;
            case "FI":
                driverHandbookLanguage = userLanguage;
                break;
            case "HR":
                driverHandbookLanguage = userLanguage;
                break;
            case "HU":
                driverHandbookLanguage = userLanguage;
                break;
            case "IT":
                driverHandbookLanguage = userLanguage;
                break;
            case "LT":
                driverHandbookLanguage = userLanguage;
                break;
            case "PL":
                driverHandbookLanguage = userLanguage;
                break;
            case "PT":
                driverHandbookLanguage = userLanguage;
                break;
            case "RO":
                driverHandbookLanguage = userLanguage;
                break;
            case "RU":
                driverHandbookLanguage = userLanguage;
                break;
            case "SK":
                driverHandbookLanguage = userLanguage;
                break;
            case "SL":
                driverHandbookLanguage = userLanguage;
                break;
            case "SR":
                driverHandbookLanguage = userLanguage;
                break;
            case "TR":
                driverHandbookLanguage = userLanguage;
                break;
            default:
                driverHandbookLanguage = "EN";
                break;
        }

        return driverHandbookLanguage;
    }
}
