/*
 * Drives a page where a user gathers up to eight photos, optionally adds a comment and uploads
 * them as a load-security report for one transport. Init takes the transport id and its storyline
 * data, checks whether a support user lacks write rights, and fills the translated texts.
 * AddPhoto, DeletePhoto and crop results arriving through ReverseInit change Items, and each
 * change to Items reruns Items_CollectionChanged, which decides ShowEmpty and SendingEnabled. Send
 * compresses the photo files, names them from the position number and the date, uploads them, and
 * then pops the page with either a reloaded detail model or a report-type result.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using System.Windows.Input;
using GalroVex.Shared.Models.Authentication;
using Microsoft.Extensions.DependencyInjection;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    public class LasiPageModel : BasePageModel
    {
        private readonly ISeltarelService _seltarelService;
        private readonly ITransportsOverviewService _transportsOverviewService;
        private readonly ISettingsRepository _settingsRepository;

        /// <summary>
        /// Holds the photos chosen for upload. The constructor subscribes Items_CollectionChanged
        /// to this initial instance, so the empty state and the send button follow its contents.
        /// </summary>
        private ObservableRangeCollection<PhotoViewModel> items = new();
        public ObservableRangeCollection<PhotoViewModel> Items
        {
            get => items;
            set
            {
                if (Equals(items, value)) return;
                items = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Both the transport id and the storyline data are taken from initData in Init, and Send
        /// reads both, so Send relies on Init having run first.
        /// </summary>
        string leistungId;
        private LeistungStorylineResponse transportFullInfo;
        private bool _sendingEnabled;
        /// <summary>
        /// Three computed button properties depend on this flag, so the setter raises change
        /// notifications for them as well as for itself. Without those notifications, bound views
        /// would keep the old colors and icon.
        /// </summary>
        public bool SendingEnabled
        {
            get => _sendingEnabled;
            set
            {
                if (_sendingEnabled == value) return;
                _sendingEnabled = value;
                RaisePropertyChanged(nameof(SendingButtonBackgroundColor));
                RaisePropertyChanged(nameof(SendingButtonTextColor));
                RaisePropertyChanged(nameof(SendingButtonIcon));
                RaisePropertyChanged(nameof(SendingEnabled));
            }
        }

        /// <summary>
        /// Set true only in Init, for a support user whose rights lack SUPPORTTOOL_LT_CN_WRITE.
        /// While it is true, SendingEnabled stays false even when photos are present.
        /// </summary>
        private bool supportUserWithoutWritePermissions;
        public bool SupportUserWithoutWritePermissions
        {
            get => supportUserWithoutWritePermissions;
            set
            {
                if (supportUserWithoutWritePermissions == value) return;
                supportUserWithoutWritePermissions = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed from SendingEnabled with no backing field. Updates reach the view only through
        /// the notifications raised by the SendingEnabled setter, as do those for the text color
        /// and the icon below.
        /// </summary>
        public Color SendingButtonBackgroundColor
        {
            get => SendingEnabled ? Color.FromArgb("#00529e") : Color.FromArgb("#D5D5D5");
        }
        public Color SendingButtonTextColor
        {
            get => SendingEnabled ? Color.FromArgb("#ffffff") : Color.FromArgb("#999999");
        }
        public string SendingButtonIcon
        {
            get => SendingEnabled ? "frachtdokumentupload_send_white" : "frachtdokumentupload_send_gray";
        }

        private Color _statusColorPrimary = Color.FromArgb("#59ABC3");
        public Color StatusColorPrimary
        {
            get => _statusColorPrimary;
            set
            {
                if (Equals(_statusColorPrimary, value)) return;
                _statusColorPrimary = value;
                RaisePropertyChanged();
            }
        }

        private Color _statusColorBackground = Color.FromArgb("#EAF4F7");
        public Color StatusColorBackground
        {
            get => _statusColorBackground;
            set
            {
                if (Equals(_statusColorBackground, value)) return;
                _statusColorBackground = value;
                RaisePropertyChanged();
            }
        }

        private string _statusTitle;
        public string StatusTitle
        {
            get => _statusTitle;
            set
            {
                if (string.Equals(_statusTitle, value, StringComparison.Ordinal)) return;
                _statusTitle = value;
                RaisePropertyChanged();
            }
        }

        private string _statusText1;
        public string StatusText1
        {
            get => _statusText1;
            set
            {
                if (string.Equals(_statusText1, value, StringComparison.Ordinal)) return;
                _statusText1 = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts true because Items starts empty, and Items_CollectionChanged keeps it in step
        /// afterwards.
        /// </summary>
        private bool _showEmpty = true;
        public bool ShowEmpty
        {
            get => _showEmpty;
            set
            {
                if (_showEmpty == value) return;
                _showEmpty = value;
                RaisePropertyChanged();
            }
        }

        private string _cancelText;
        public string CancelText
        {
            get => _cancelText;
            set
            {
                if (string.Equals(_cancelText, value, StringComparison.Ordinal)) return;
                _cancelText = value;
                RaisePropertyChanged();
            }
        }

        private string _maxDocuments;
        public string MaxDocuments
        {
            get => _maxDocuments;
            set
            {
                if (string.Equals(_maxDocuments, value, StringComparison.Ordinal)) return;
                _maxDocuments = value;
                RaisePropertyChanged();
            }
        }
        private string _allowedFormats;
        public string AllowedFormats
        {
            get => _allowedFormats;
            set
            {
                if (string.Equals(_allowedFormats, value, StringComparison.Ordinal)) return;
                _allowedFormats = value;
                RaisePropertyChanged();
            }
        }
        private string _maxPerDocument;
        public string MaxPerDocument
        {
            get => _maxPerDocument;
            set
            {
                if (string.Equals(_maxPerDocument, value, StringComparison.Ordinal)) return;
                _maxPerDocument = value;
                RaisePropertyChanged();
            }
        }

        private string _maxTotal;
        public string MaxTotal
        {
            get => _maxTotal;
            set
            {
                if (string.Equals(_maxTotal, value, StringComparison.Ordinal)) return;
                _maxTotal = value;
                RaisePropertyChanged();
            }
        }

        private string _sendText;
        public string SendText
        {
            get => _sendText;
            set
            {
                if (string.Equals(_sendText, value, StringComparison.Ordinal)) return;
                _sendText = value;
                RaisePropertyChanged();
            }
        }

        private string _emptyText;
        public string EmptyText
        {
            get => _emptyText;
            set
            {
                if (string.Equals(_emptyText, value, StringComparison.Ordinal)) return;
                _emptyText = value;
                RaisePropertyChanged();
            }
        }

        private string _editorLabel;
        public string EditorLabel
        {
            get => _editorLabel;
            set
            {
                if (string.Equals(_editorLabel, value, StringComparison.Ordinal)) return;
                _editorLabel = value;
                RaisePropertyChanged();
            }
        }
        private string _editorPlaceholder;
        public string EditorPlaceholder
        {
            get => _editorPlaceholder;
            set
            {
                if (string.Equals(_editorPlaceholder, value, StringComparison.Ordinal)) return;
                _editorPlaceholder = value;
                RaisePropertyChanged();
            }
        }

        private string _comment;
        public string Comment
        {
            get => _comment;
            set
            {
                if (string.Equals(_comment, value, StringComparison.Ordinal)) return;
                _comment = value;
                RaisePropertyChanged();
            }
        }

        ICommand deletePhotoCommand;
        public ICommand DeletePhotoCommand
        {
            get => deletePhotoCommand;
            set
            {
                if (Equals(deletePhotoCommand, value)) return;
                deletePhotoCommand = value;
                RaisePropertyChanged();
            }
        }
        ICommand cropPhotoCommand;
        public ICommand CropPhotoCommand
        {
            get => cropPhotoCommand;
            set
            {
                if (Equals(cropPhotoCommand, value)) return;
                cropPhotoCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand AddPhotoCommand { get; }
        public ICommand SendCommand { get; }

        ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value)) return;
                cancelCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Upper bound checked in AddPhoto before a source is offered; when Items.Count is 8 or
        /// more, an alert is shown instead of adding a photo.
        /// </summary>
        const int MaxFiles = 8;

        ICommand closeGuestSessionCommand;
        public ICommand CloseGuestSessionCommand
        {
            get => closeGuestSessionCommand;
            set
            {
                if (Equals(closeGuestSessionCommand, value)) return;
                closeGuestSessionCommand = value;
                RaisePropertyChanged();
            }
        }


        public LasiPageModel(ISeltarelService seltarelService, ITransportsOverviewService transportsOverviewService, ISettingsRepository settingsRepository)
        {
            _seltarelService = seltarelService;
            _transportsOverviewService = transportsOverviewService;
            _settingsRepository = settingsRepository;

            DeletePhotoCommand = new Command<PhotoViewModel>((p) => DeletePhoto(p));
            CropPhotoCommand = new Command<PhotoViewModel>(async (p) => await CropPhoto(p));
            AddPhotoCommand = new Command(async () => await AddPhoto());
            CancelCommand = new Command(async () => await Cancel());
            SendCommand = new Command(async () => await Send());
            CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());

            // Subscribes once, to the collection created at field initialization; this
            // subscription is what keeps ShowEmpty and SendingEnabled in step with the photos.
            Items.CollectionChanged += Items_CollectionChanged;
        }


        /// <summary>
        /// Expects initData to be an object array whose first entry is the transport id string and
        /// whose second is the LeistungStorylineResponse. The rights check runs first, so
        /// SupportUserWithoutWritePermissions is settled before SendingEnabled is computed for any
        /// photos already in Items.
        /// </summary>
        public override async void Init(object initData)
        {
            bool isSupportUser = await _settingsRepository.GetIsSupportUser();
            if (isSupportUser)
            {
                var user = await _settingsRepository.GetUser();
                bool hasWriteRights = user.Rights.HasPermissions(UserRights.SUPPORTTOOL_LT_CN_WRITE);
                if (!hasWriteRights)
                    SupportUserWithoutWritePermissions = true;
            }

            // Recomputes the send state for photos already present, because the collection handler
            // only reacts to later changes and may have run before the rights check above set the
            // flag.
            if (Items.Count > 0)
            {
                SendingEnabled = !SupportUserWithoutWritePermissions;
            }

            base.Init(initData);
            object[] objects = initData as object[];
            leistungId = (string)objects[0];
            transportFullInfo = (LeistungStorylineResponse)objects[1];

            Title = TranslationsService.Translate("ladungssicherung_fotografieren");
            SendText = TranslationsService.Translate("senden");
            CancelText = TranslationsService.Translate("abbrechen");
            MaxDocuments = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
            AllowedFormats = TranslationsService.Translate("erlaubte_dateiformate");
            MaxPerDocument = TranslationsService.Translate("max_groesse_pro_dokument");
            MaxTotal = TranslationsService.Translate("max_groesse_gesamt");
            EmptyText = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
            // Builds the label by concatenation; for example, translations "Remarks" and
            // "optional" give "Remarks (optional)".
            EditorLabel = TranslationsService.Translate("anmerkungen") + " (" + TranslationsService.Translate("optional") + ")";
            EditorPlaceholder = TranslationsService.Translate("nachricht");
            StatusTitle = TranslationsService.Translate("hinweis");
            StatusText1 = TranslationsService.Translate("bitte_2_foto_8_fotos");
        }
        /// <summary>
        /// Only a string[] result is acted on, read as the old path at index 0 and the new path at
        /// index 1. Any other returned value is passed to the base call only.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData.GetType() == typeof(string[]))
            {
                string[] images = returnedData as string[];
                RefreshImage(images);
            }
        }
        /// <summary>
        /// Replacing the list with a copy of its own items keeps the same content but raises a
        /// collection change, which reruns Items_CollectionChanged and lets bound views redraw the
        /// photo list.
        /// </summary>
        protected override Task OnViewAppeared()
        {
            Items.ReplaceRange(new List<PhotoViewModel>(Items));
            return base.OnViewAppeared();
        }

        /// <summary>
        /// Does nothing unless SendingEnabled is true, which needs at least one photo and no
        /// missing write rights. PrepareServiceCallUi and FinishServiceCallUi bracket the whole
        /// call; the latter sits in finally, so it also runs after a failure handled by
        /// HandleException.
        /// </summary>
        async Task Send()
        {
            if (SendingEnabled)
            {
                try
                {
                    PrepareServiceCallUi();

                    var report = new LoadSecurityRequest();
                    List<SeltarelTrailerCheckPicture> pictures = new();
                    string[] paths = Items.Select(x => x.Path).ToArray();
                    // Compresses the photo files in Items order. One picture is built per returned
                    // string, so the upload's picture count follows the service's result rather
                    // than Items.Count.
                    List<string> resultImages = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(paths);

                    string positionNr = transportFullInfo?.PositionsNummer;
                    // Slashes become dashes so the number can form part of a file name. For
                    // example, position number "123/4" gives names like
                    // "123-4_LASI_<yyyy-MM-dd>_1.jpg" and then "_2.jpg", with the counter starting
                    // at 1 and rising by one per picture.
                    string positionNrString = positionNr.Replace("/", "-");
                    string dateString = DateTime.Now.ToString("yyyy-MM-dd");
                    int position = 1;
                    foreach (var base64ImageString in resultImages)
                    {
                        SeltarelTrailerCheckPicture picture = new()
                        {
                            Data = base64ImageString,
                            Name = $"{positionNrString}_LASI_{dateString}_{position++}.jpg"
                        };
                        pictures.Add(picture);
                    }

                    report.Pictures = pictures.ToArray();
                    report.OrderId = leistungId;
                    report.Comment = Comment;

                    // The upload receives the request together with the same transportFullInfo
                    // object whose validation flag is checked after the pause below.
                    _seltarelService.UploadTransportsLasi(report, transportFullInfo);

                    // Waits five seconds before reading ContainsFatalValidationError and leaving
                    // the page.
                    await Task.Delay(5000);

                    // fatal validation -> leave this page
                    if (transportFullInfo.ContainsFatalValidationError)
                    {
                        // Clears the overview service's in-memory transports and loads a fresh
                        // detail model for this id. The page is popped with that model only if
                        // InitialiseData returns true; otherwise the page stays open.
                        _transportsOverviewService.InvalidateTransportsMemory();
                        TransportDetailViewModel model = new(leistungId);

                        if (await model.InitialiseData())
                        {
                            await CoreMethods.PopPageModel(model);
                        }
                    }
                    else
                    {
                        // On the normal path, the Lasi report type is returned to the previous
                        // page model.
                        var reportype = Constants.ReportType.Lasi;
                        await CoreMethods.PopPageModel(reportype);
                    }
                }
                catch (Exception ex)
                {
                    await HandleException(ex, true);
                }
                finally
                {
                    FinishServiceCallUi();
                }
            }
        }



        /// <summary>
        /// Removing a photo raises CollectionChanged, so deleting the last one shows the empty
        /// state and disables sending.
        /// </summary>
        void DeletePhoto(PhotoViewModel photoViewModel)
        {
            Items.Remove(photoViewModel);
        }

        /// <summary>
        /// Opens the crop page with the photo's path; the edited path comes back later through
        /// ReverseInit.
        /// </summary>
        async Task CropPhoto(PhotoViewModel photoViewModel)
        {
            await CoreMethods.PushPageModel<CropPageModel>(photoViewModel.Path);
        }
        async Task Cancel()
        {
            await CoreMethods.PopPageModel();
        }
        /// <summary>
        /// Offers camera or gallery through an action sheet and compares the chosen text with the
        /// translated labels. Cancelling, or any other answer, leaves tempImage null and returns
        /// without a change.
        /// </summary>
        async Task AddPhoto()
        {
            if (Items.Count >= MaxFiles)
            {
                await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            }
            else
            {
                FileResult tempImage = null;
                string cameraStr = TranslationsService.Translate("kamera");
                string galleryStr = TranslationsService.Translate("gallerie");

                string answer = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, cameraStr, galleryStr);
                if (answer == cameraStr)
                {
                    // The save permission is requested when missing, but capture goes ahead
                    // whatever the result. Saving the captured image to the device gallery as
                    // "GALROVEX.jpg" is wrapped so that a failure is only written to the console
                    // and the photo is still added.
                    var permittedPhotoSave = await Permissions.CheckStatusAsync<NativeMedia.SaveMediaPermission>();
                    if (permittedPhotoSave != PermissionStatus.Granted)
                    {
                        await Permissions.RequestAsync<NativeMedia.SaveMediaPermission>();
                    }
                    tempImage = await Media.CapturePhotoAsync();
                    try
                    {
                        var stream = await tempImage.OpenReadAsync();
                        await NativeMedia.MediaGallery.SaveAsync(NativeMedia.MediaFileType.Image, stream, "GALROVEX.jpg");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error: " + ex.Message);
                    }
                }
                else if (answer == galleryStr)
                {
                    // Gallery picking only happens when Media.GrantedPermissionsPhotos reports
                    // true; otherwise tempImage stays null.
                    if (await Media.GrantedPermissionsPhotos())
                    {
                        tempImage = await MediaPicker.PickPhotoAsync();
                    }
                }

                if (tempImage == null)
                    return;

                // ParseAsync turns the file into a PhotoViewModel, and adding it fires
                // Items_CollectionChanged, which enables sending.
                var newPhoto = await tempImage.ParseAsync();
                Items.Add(newPhoto);
            }
        }


        /// <summary>
        /// Recomputes the empty state and the send button after every add, remove or replace. Zero
        /// items show the empty text and disable sending; one or more items hide it and enable
        /// sending, unless the support user lacks write rights.
        /// </summary>
        void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (Items.Count == 0)
            {
                ShowEmpty = true;
                SendingEnabled = false;
            }
            else
            {
                ShowEmpty = false;
            }

            if (Items.Count > 0)
            {
                SendingEnabled = !SupportUserWithoutWritePermissions;
            }
        }

        /// <summary>
        /// Updates every item whose Path equals the old path, so duplicates of the same file all
        /// move to the new path. Name keeps the old file name; for example, old ".../a.jpg" and new
        /// ".../b.jpg" give Name "a.jpg".
        /// </summary>
        void RefreshImage(string[] images)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
                return; // on iOS we should keep the original picture - otherwise the picture size will change multiple times - which would cause issues during upload

            string oldImagePath = images[0];
            string newImagePath = images[1];
            foreach (var item in Items)
            {
                if (item.Path == oldImagePath)
                {
                    item.Path = newImagePath;
                    item.Name = Path.GetFileName(oldImagePath);
                }
            }
        }
        /// <summary>
        /// Bound to CloseGuestSessionCommand; it does nothing but await GuestSession.Close.
        /// </summary>
        async Task CloseGuestSession()
        {
            await GuestSession.Close();
        }
    }
}
