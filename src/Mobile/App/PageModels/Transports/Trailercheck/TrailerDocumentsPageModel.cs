/*
 * Shows the documents stored for the trailer of a transport and opens them. Init keeps the
 * transport passed in. On first appearance, GetTrailerDocuments takes the trailer's license plate
 * from it, fetches the document infos and turns each one into a list row whose command calls
 * OpenDocument. OpenDocument empties the cache directory, downloads the file content, writes it
 * there and pushes a PDF or image viewer page depending on the file type. IsBusy keeps appearance
 * and pull-to-refresh from starting a second load, and IsRefreshing decides whether the general
 * service-call UI is shown.
 */
namespace GalroVex.Mobile.App.PageModels.Transports.Trailercheck
{
    using GalroVex.Mobile.App.Interfaces;
    using GalroVex.Mobile.App.Interfaces.Services;
    using GalroVex.Mobile.App.PageModels.Documents;
    using GalroVex.Mobile.App.ViewModels;
    using GalroVex.Mobile.App.ViewModels.LoadDetails.LoadDetailsInfo.Cells;
    using GalroVex.Shared.Models.Transports;
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Storage;
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public class TrailerDocumentsPageModel : BasePageModel
    {
        private readonly ILanguageService _languageService;
        private readonly ITrailerdokumenteService _trailerdokumenteService;

        /// <summary>
        /// GetTrailerLicensePlate reads this directly, so Init must receive a
        /// LeistungStorylineResponse before the view appears.
        /// </summary>
        private LeistungStorylineResponse _transportFullInfo;

        private StackLayout content;
        private FormattedString noteLabelFormattedText;
        private string sorryNoSearchResultsLabelText;
        private bool isVisibleSorryNoSearchResultsLabel;

        public TrailerDocumentsPageModel(
            ILanguageService languageService,
            ITrailerdokumenteService trailerdokumenteService)
        {
            this._languageService = languageService;
            this._trailerdokumenteService = trailerdokumenteService;
        }

        /// <summary>
        /// Each of these setters compares the old and new values and raises PropertyChanged only on
        /// a real change.
        /// </summary>
        public StackLayout Content { get => content; set { if (object.Equals((object)this.content, (object)value)) return; this.content = value; this.RaisePropertyChanged(nameof(this.Content)); } }

        public FormattedString NoteLabelFormattedText { get => noteLabelFormattedText; set { if (object.Equals((object)this.noteLabelFormattedText, (object)value)) return; this.noteLabelFormattedText = value; this.RaisePropertyChanged(nameof(this.NoteLabelFormattedText)); } }

        public string SorryNoSearchResultsLabelText { get => sorryNoSearchResultsLabelText; set { if (string.Equals((string)this.sorryNoSearchResultsLabelText, (string)value, StringComparison.Ordinal)) return; this.sorryNoSearchResultsLabelText = value; this.RaisePropertyChanged(nameof(this.SorryNoSearchResultsLabelText)); } }

        public bool IsVisibleSorryNoSearchResultsLabel
        {
            get => this.isVisibleSorryNoSearchResultsLabel;
            set
            {
                if (this.isVisibleSorryNoSearchResultsLabel == value)
                    return;
                this.isVisibleSorryNoSearchResultsLabel = value;
                this.RaisePropertyChanged(nameof(this.IsVisibleSorryNoSearchResultsLabel));
            }
        }

        private ObservableRangeCollection<ICellViewModel> listItems = new ObservableRangeCollection<ICellViewModel>();
        public ObservableRangeCollection<ICellViewModel> ListItems { get => this.listItems; set { if (object.Equals((object)this.listItems, (object)value)) return; this.listItems = value; this.RaisePropertyChanged(nameof(this.ListItems)); } }

        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => this.isRefreshing;
            set
            {
                if (this.isRefreshing == value)
                    return;
                this.isRefreshing = value;
                this.RaisePropertyChanged(nameof(this.IsRefreshing));
            }
        }

        private bool isVisibleList = true;
        public bool IsVisibleList
        {
            get => this.isVisibleList;
            set
            {
                if (this.isVisibleList == value)
                    return;
                this.isVisibleList = value;
                this.RaisePropertyChanged(nameof(IsVisibleList));
            }
        }

        /// <summary>
        /// Top margin of the note area: 5 while the list is shown, moved to 50 when the
        /// empty-result label takes the list's place.
        /// </summary>
        private Thickness noteGridMargin = new Thickness(0d, 5d, 0d, 0d);
        public Thickness NoteGridMargin
        {
            get => this.noteGridMargin;
            set
            {
                if (this.noteGridMargin == value)
                    return;
                this.noteGridMargin = value;
                this.RaisePropertyChanged(nameof(NoteGridMargin));
            }
        }

        /// <summary>
        /// True until the load on first appearance has run; later appearances keep the existing
        /// list and rely on RefreshCommand for reloads.
        /// </summary>
        private bool isFirstLoad = true;
        public bool IsFirstLoad
        {
            get => isFirstLoad;
            set
            {
                if (isFirstLoad == value)
                {
                    return;
                }

                isFirstLoad = value;
                this.RaisePropertyChanged(nameof(IsFirstLoad));
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                // An object of another type sets the field to null; null init data keeps the
                // previous value.
                this._transportFullInfo = initData as LeistungStorylineResponse;
            }
        }

        private Command refreshCommand;
        public Command RefreshCommand => this.refreshCommand ?? (this.refreshCommand = new Command (this.ExecuteRefreshCommand));

        /// <summary>
        /// Returns at once while a load is running. IsRefreshing is raised before the load so
        /// GetTrailerDocuments skips its own service-call UI, and it is cleared once the load ends.
        /// </summary>
        private async void ExecuteRefreshCommand()
        {
            if (this.IsBusy)
            {
                return;
            }

            this.IsRefreshing = true;
            await this.GetTrailerDocuments();
            this.IsRefreshing = false;
        }

        private async Task GetTrailerDocuments()
        {
            try
            {
                // During pull-to-refresh the refresh spinner is already visible, so the general
                // service-call UI is prepared only for other loads.
                if (!this.IsRefreshing)
                {
                    this.PrepareServiceCallUi();
                }

                this.IsBusy = true;

                // The list is emptied before the plate check, so a missing plate leaves an empty
                // list.
                this.ListItems.Clear();

                string licencePlate = this.GetTrailerLicensePlate();

                // With no plate there is nothing to query; the finally block still clears IsBusy
                // and finishes the UI.
                if (string.IsNullOrEmpty(licencePlate))
                {
                    return;
                }

                TrailerDokumentInfoResponse[] trailerDocumentInfos =
                    await this._trailerdokumenteService.GetTrailerDokumenteInfos(licencePlate);
                int documentsNumber = trailerDocumentInfos.Length;

                // With zero documents, the list hides, the apology label shows and the note moves
                // down from 5 to 50 so it sits below the label.
                if (documentsNumber <= 0)
                {
                    this.IsVisibleList = false;
                    this.IsVisibleSorryNoSearchResultsLabel = true;
                    this.NoteGridMargin = new Thickness(0d, 50d, 0d, 0d);
                }
                else
                {
                    this.IsVisibleList = true;
                    this.IsVisibleSorryNoSearchResultsLabel = false;
                    this.NoteGridMargin = new Thickness(0d, 5d, 0d, 0d);
                }

                foreach (TrailerDokumentInfoResponse trailerDocumentInfo in trailerDocumentInfos)
                {
                    string fileType = trailerDocumentInfo.FileType.ToUpper();

                    // Each date is awaited before its row is built, so rows are added in the order
                    // the service returned them.
                    string formattedDate = await this._languageService.ConvertDateAndTimeToString(trailerDocumentInfo.UploadDate);

                    // The lambda captures this iteration's info, so each row opens its own
                    // document.
                    Command command = new Command(async () => await this.OpenDocument(trailerDocumentInfo));

                    // FileSize is shown as the raw number plus a unit, e.g. 240 becomes "240 kB";
                    // FileType is shown upper-cased, e.g. "pdf" becomes "PDF".
                    NavigationFleetDocumentCellViewModel navigationFleetDocumentCellViewModel = new NavigationFleetDocumentCellViewModel
                    {
                        FileType = fileType,
                        DocumentTypeTitle = trailerDocumentInfo.DocumentTypeTitle,
                        FileSize = trailerDocumentInfo.FileSize + " kB",
                        UploadDate = formattedDate,
                        ItemCommand = command
                    };

                    this.ListItems.Add(navigationFleetDocumentCellViewModel);
                }

                // Only the final row gets the flag; the count check matters because Last throws on
                // an empty collection.
                if (documentsNumber > 0)
                {
                    this.ListItems.Last().IsLastInSequence = true;
                }
            }
            catch (Exception ex)
            {
                await this.HandleException(ex);
            }
            finally
            {
                this.IsBusy = false;
                this.FinishServiceCallUi();
            }
        }

        private string GetTrailerLicensePlate()
        {
            string trailerLicensePlate = this._transportFullInfo.Trailer?.TrailerKennzeichen;
            // The page title shows the plate upper-cased, or null when the trailer has no plate.
            this.Title = trailerLicensePlate?.ToUpper();

            return trailerLicensePlate;
        }

        private async Task OpenDocument(TrailerDokumentInfoResponse trailerDokumentInfo)
        {
            try
            {
                // The loading indicator is hidden on both the success path and the exception path.
                Acr.UserDialogs.UserDialogs.Instance.ShowLoading(Mobile.App.Helpers.Constants.LoadingIndicatorText);

                string fileType = trailerDokumentInfo.FileType.ToLower();
                // The name joins the document name and the lower-cased type, and spaces become
                // underscores only in the path. For example, "Brake Report" with "PDF" gives the
                // name "Brake Report.pdf" and the file "Brake_Report.pdf" in the cache directory.
                string document = $"{trailerDokumentInfo.DocumentName}.{fileType}";
                string documentPath = Path.Combine(FileSystem.CacheDirectory, document.Replace(" ", "_"));

                // Every file at the top level of the cache directory is deleted before the
                // download, so earlier opened documents do not pile up; subdirectories are left as
                // they are.
                DirectoryInfo info = new DirectoryInfo(FileSystem.CacheDirectory);

                foreach (FileInfo file in info.GetFiles())
                {
                    file.Delete();
                }

                TrailerDokumentFileResponse trailerDocumentFile = 
                    await this._trailerdokumenteService.GetTrailerDokumentFile(trailerDokumentInfo.Id);

                // The service returns the file as Base64 text, which is decoded to bytes and
                // written over any file at that path.
                File.WriteAllBytes(documentPath, Convert.FromBase64String(trailerDocumentFile.Content));

                if (fileType == "pdf")
                {
                    if (File.Exists(documentPath))
                    {
                        string file = string.Format("file:///{0}", documentPath);

                        await this.CoreMethods.PushPageModel<PdfDocumentPageModel>(file);
                    }
                }
                else
                {
                    // The image viewer gets the Base64 content, the display name with its spaces
                    // and the written path, in that order.
                    object[] parameter =
                    {
                       trailerDocumentFile.Content,
                       document,
                       documentPath
                    };

                    await this.CoreMethods.PushPageModel<ImageDocumentPageModel>(parameter);
                }

                Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            }
            catch (Exception ex)
            {
                Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                await this.HandleException(ex);
            }
        }

        /// <summary>
        /// Fills the note text and the empty-result text from the translation service.
        /// </summary>
        protected override void PreinitializeTranslations()
        {
            this.NoteLabelFormattedText = this.GetNoteLabelFormattedText();
            this.SorryNoSearchResultsLabelText = this.TranslationsService.Translate("pech", false);
        }

        /// <summary>
        /// Builds the note as a bold translated heading followed by ": " and then the translated
        /// note text; a null translation for the text becomes an empty span.
        /// </summary>
        private FormattedString GetNoteLabelFormattedText()
        {
            FormattedString noteFormattedString = new FormattedString();

            Span noteSpan = new Span
            {
                FontAttributes = FontAttributes.Bold,
                Text = this.TranslationsService.Translate("hinweis", false) + ": "
            };

            Span noteTextSpan = new Span
            {
                Text = this.TranslationsService.Translate("sollten_zusaetzliche_dokumente_benoetigen_ihren", false) ?? ""
            };

            noteFormattedString.Spans.Add(noteSpan);
            noteFormattedString.Spans.Add(noteTextSpan);

            return noteFormattedString;
        }

        protected override async Task OnViewAppeared()
        {
            // An appearance while a load is running does nothing, so a second fetch is not
            // started.
            if (this.IsBusy)
            {
                return;
            }

            // Documents load only on the first appearance. IsFirstLoad is cleared even after a
            // failed load, because GetTrailerDocuments handles its own exceptions.
            if (this.IsFirstLoad)
            {
                await this.GetTrailerDocuments();
                this.IsFirstLoad = false;
            }

            // Content is shown after the first load has finished, or at once on later appearances.
            this.Content.IsVisible = true;
        }
    }
}
