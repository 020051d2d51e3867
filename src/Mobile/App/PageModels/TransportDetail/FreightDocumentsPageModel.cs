/*
 * Backs a page where the user collects up to ten document images, by camera scan or gallery pick,
 * and sends them for one transport while the page shows the current freight document status. Init
 * reads a three-element navigation array (status response, id string, LeistungStorylineResponse),
 * maps the status string to FreightDocumentsDetailsStatus and fills the colored status block.
 * Setting StatusColor drives OnStatusColorChanged, which sets the block's colors, icon and
 * visibility. Items is the shared state: AddPhoto, CropPhoto and DeletePhoto change it,
 * Items_CollectionChanged derives SendingEnabled from its count and the support-user write check,
 * and Send compresses and uploads its paths before popping back. Each user action enters through
 * an ICommand built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using FileResult = Microsoft.Maui.Storage.FileResult;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    public class FreightDocumentsPageModel : BasePageModel
    {
        /// <summary>
        /// Holds the selected images; each PhotoViewModel's Path is what Send compresses and
        /// uploads. It starts empty for every new page model instance.
        /// </summary>
        private ObservableRangeCollection<PhotoViewModel> _items = new ObservableRangeCollection<PhotoViewModel>();

        /// <summary>
        /// The bound list of selected images. The setter raises a change for Items only when a
        /// different collection instance is assigned, and CropPhoto relies on that to make bound
        /// views pick up a changed Path.
        /// </summary>
        public ObservableRangeCollection<PhotoViewModel> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value))
                {
                    return;
                }

                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }

        private readonly ISeltarelService _seltarelService;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IScanFlowService _scanFlowService;

        private readonly ITransportsOverviewService _transportsOverviewService;

        /// <summary>
        /// Upper bound on Items for AddPhoto: with 10 items already selected, an eleventh attempt
        /// shows an alert and adds nothing.
        /// </summary>
        private const int _maxFiles = 10;

        /// <summary>
        /// Receives its services by injection and wires every command to its private handler, so
        /// the view only sees ICommand properties.
        /// </summary>
        public FreightDocumentsPageModel(ISeltarelService seltarelService, ITransportsOverviewService transportsOverviewService, ISettingsRepository settingsRepository, IScanFlowService scanFlowService)
        {
            _seltarelService = seltarelService;
            _transportsOverviewService = transportsOverviewService;
            _settingsRepository = settingsRepository;
            _scanFlowService = scanFlowService;
            DeletePhotoCommand = new Command<PhotoViewModel>((p) => { DeletePhoto(p); });
            CropPhotoCommand = new Command<PhotoViewModel>(async (p) => { await CropPhoto(p); });
            AddPhotoCommand = new Command(async () => { await AddPhoto(); });
            CancelCommand = new Command(async () => { await Cancel(); });
            SendCommand = new Command(async () => { await Send(); });
            CloseGuestSessionCommand = new Command(async () => { await CloseGuestSession(); });

            // The subscription is made once, on the collection instance that exists at
            // construction time.
            Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// Runs with the page's navigation data. Translated labels are set first, then the
        /// support-user check, then base.Init, then the status block. Init is async void, so its
        /// caller continues before the awaits here finish and the status fields are filled
        /// afterwards.
        /// </summary>
        public override async void Init(object initData)
        {
            Title = TranslationsService.Translate("fde_senden");
            SendText = TranslationsService.Translate("senden");
            CancelText = TranslationsService.Translate("abbrechen");
            MaxDocuments = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
            AllowedFormats = TranslationsService.Translate("erlaubte_dateiformate");
            MaxPerDocument = TranslationsService.Translate("max_groesse_pro_dokument");
            MaxTotal = TranslationsService.Translate("max_groesse_gesamt");
            EmptyText = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
            Yellow1 = TranslationsService.Translate("es_wurden_bereits_dokumente_uebermittelt");
            Yellow2 = TranslationsService.Translate("dokumente_gerade_ueberprueft_umgehend_feedback");

            // A support user lacking SUPPORTTOOL_LT_CN_WRITE may still pick images but never gets
            // SendingEnabled set to true; other users skip the rights lookup and keep the flag
            // false.
            var isSupportUser = await _settingsRepository.GetIsSupportUser();
            if (isSupportUser)
            {
                if (!(await _settingsRepository.GetUser()).Rights.HasPermissions(UserRights
                        .SUPPORTTOOL_LT_CN_WRITE))
                {
                    SupportUserWithoutWritePermissions = true;
                }
            }

            // When Items is not empty at this point, this applies the same rule as
            // Items_CollectionChanged now that SupportUserWithoutWritePermissions is known; with
            // zero items SendingEnabled keeps its current value.
            if (Items.Count > 0)
            {
                SendingEnabled = !SupportUserWithoutWritePermissions;
            }

            // base.Init receives the original initData, not the fallback array built below.
            base.Init(initData);

            // Navigation data is expected as an object[] of status response, id string and
            // LeistungStorylineResponse. Anything else, including null, falls back to status
            // UNDEFINED, an empty id and no transport info, which ends in the Undefined branch
            // below.
            var initDataArray = initData as object[] ?? new object[]
            {
                new FreightDocumentStatusResponse() { FrachtdokumentStatus = "UNDEFINED" }, string.Empty, null
            };

            _freightDocumentStatusResponse = initDataArray[0] as FreightDocumentStatusResponse;
            _leistungId = initDataArray[1] as string;
            // A direct cast: a third element that is non-null but not a LeistungStorylineResponse
            // throws InvalidCastException here, whereas the first two elements use 'as' and become
            // null on a type mismatch.
            _transportFullInfo = (LeistungStorylineResponse)initDataArray[2];

            // Matching is exact and case-sensitive; any string not listed, such as 'neu' in lower
            // case, maps to Undefined.
            Status = _freightDocumentStatusResponse.FrachtdokumentStatus switch
            {
              "NEU" => FreightDocumentsDetailsStatus.New,
              "NEU_ORIGINAL" => FreightDocumentsDetailsStatus.NewOriginal,
              "OFFEN" => FreightDocumentsDetailsStatus.Open,
              "ABGELEHNT" => FreightDocumentsDetailsStatus.Declined,
              "OFFEN_ORIGINAL" => FreightDocumentsDetailsStatus.OpenOriginal,
              "ABGELEHNT_ORIGINAL" => FreightDocumentsDetailsStatus.DeclinedOriginal,
              "ARCHIVIERT" => FreightDocumentsDetailsStatus.Archived,
              _ => FreightDocumentsDetailsStatus.Undefined
            };

            // GrayText is only filled for OpenOriginal, the same status for which
            // IsGrayTextVisible is true.
            if (Status == FreightDocumentsDetailsStatus.OpenOriginal)
            {
                GrayText = TranslationsService.Translate("fuer_versand_deckblatt_transportauftrag_originaldo");
            }

            // Any exception while filling the status texts is written to the console and
            // swallowed, so the page still opens; the finally block then runs its empty-status
            // check either way.
            try
            {

                // New, NewOriginal and Undefined have no case here, so they leave StatusColor and
                // the texts untouched and the finally block decides whether the block is hidden.
                switch (Status)
                {

                    // Up to three Ablehngruende entries each give one subtitle and up to three
                    // AblehnWartegruende texts, laid out as a 3 by 3 grid: entry n fills
                    // StatusSubTitle(n+1) and StatusText(3n+1) to StatusText(3n+3). For example,
                    // one entry with two waiting reasons fills StatusSubTitle1, StatusText1 and
                    // StatusText2 and leaves the rest null. ElementAtOrDefault with ?. turns
                    // missing entries or null lists into null instead of throwing, and entries
                    // beyond the third are ignored.
                    case FreightDocumentsDetailsStatus.Declined:
                        StatusColor = Constants.StatusColor.Red;
                        StatusTitle = _freightDocumentStatusResponse.FrachtdokumentStatusTitle;
                        StatusSubTitle1 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.WebKeyAblehngruendeTitle;
                        StatusText1 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText2 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText3 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        StatusSubTitle2 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.WebKeyAblehngruendeTitle;
                        StatusText4 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText5 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText6 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        StatusSubTitle3 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.WebKeyAblehngruendeTitle;
                        StatusText7 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText8 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText9 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        break;

                    // Fills the same grid from the same response fields as Declined; only the
                    // Status value differs.
                    case FreightDocumentsDetailsStatus.DeclinedOriginal:
                        StatusColor = Constants.StatusColor.Red;
                        StatusTitle = _freightDocumentStatusResponse.FrachtdokumentStatusTitle;
                        StatusSubTitle1 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.WebKeyAblehngruendeTitle;
                        StatusText1 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText2 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText3 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(0)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        StatusSubTitle2 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.WebKeyAblehngruendeTitle;
                        StatusText4 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText5 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText6 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(1)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        StatusSubTitle3 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.WebKeyAblehngruendeTitle;
                        StatusText7 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(0)?.WebKeyAblehnWartegruendeTitle;
                        StatusText8 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(1)?.WebKeyAblehnWartegruendeTitle;
                        StatusText9 = _freightDocumentStatusResponse.Ablehngruende?.ElementAtOrDefault(2)?.AblehnWartegruende?.ElementAtOrDefault(2)?.WebKeyAblehnWartegruendeTitle;
                        break;

                    // Open shows at most three Wartegruende titles in StatusText1 to StatusText3
                    // and sets no subtitles.
                    case FreightDocumentsDetailsStatus.Open:
                        StatusColor = Constants.StatusColor.Blue;
                        StatusTitle = _freightDocumentStatusResponse.FrachtdokumentStatusTitle;
                        StatusText1 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(0)?.WebKeyWartegruendeTitle;
                        StatusText2 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(1)?.WebKeyWartegruendeTitle;
                        StatusText3 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(2)?.WebKeyWartegruendeTitle;

                        break;

                    case FreightDocumentsDetailsStatus.OpenOriginal:
                        StatusColor = Constants.StatusColor.Blue;
                        StatusTitle = _freightDocumentStatusResponse.FrachtdokumentStatusTitle;
                        StatusText1 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(0)?.WebKeyWartegruendeTitle;
                        StatusText2 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(1)?.WebKeyWartegruendeTitle;
                        StatusText3 = _freightDocumentStatusResponse.Wartegruende?.ElementAtOrDefault(2)?.WebKeyWartegruendeTitle;
                        break;

                    // Archived takes no reasons from the response; its only subtitle is a fixed
                    // translated text.
                    case FreightDocumentsDetailsStatus.Archived:
                        StatusColor = Constants.StatusColor.Green;
                        StatusTitle = _freightDocumentStatusResponse.FrachtdokumentStatusTitle;
                        StatusSubTitle1 = TranslationsService.Translate("dokumente_geprueft_in_ordnung");
                        break;

                }


            }
            catch (Exception ex)
            {
	            System.Console.WriteLine("Error: " + ex.Message);
            }
            finally
            {
                {
                    // When the title, the three subtitles and the first three texts are all blank,
                    // StatusColor is switched to None, which hides the block and clears them
                    // through OnStatusColorChanged. The setter ignores a value equal to the
                    // current one, so if StatusColor already is None no clearing runs. StatusText4
                    // to StatusText9 are not part of this test.
                    if (string.IsNullOrWhiteSpace(StatusTitle) && string.IsNullOrWhiteSpace(StatusSubTitle1) && string.IsNullOrWhiteSpace(StatusSubTitle2) && string.IsNullOrWhiteSpace(StatusSubTitle3) && string.IsNullOrWhiteSpace(StatusText1) && string.IsNullOrWhiteSpace(StatusText2) && string.IsNullOrWhiteSpace(StatusText3))
                    {
                        StatusColor = Constants.StatusColor.None;
                    }
                }
            }
        }
        

        /// <summary>
        /// Each time the view appears, the contents are replaced by a snapshot list of the same
        /// items in the same order, so bound views and Items_CollectionChanged receive whatever
        /// notification ReplaceRange raises while the selection stays the same.
        /// </summary>
        protected override Task OnViewAppeared()
        {
            Items.ReplaceRange(new List<PhotoViewModel>(Items));

            return base.OnViewAppeared();
        }

        /// <summary>
        /// Does nothing unless SendingEnabled, so a press while disabled is ignored. On success it
        /// pops back either with a refreshed transport detail or with the FreightDocuments report
        /// type; on any exception HandleException runs and the page stays open.
        /// </summary>
        private async Task Send()
        {
            if (SendingEnabled)
            {
                try
                {
                    // Paired with FinishServiceCallUi in the finally block, so the early return
                    // for an empty list and every exception path also restore the UI.
                    PrepareServiceCallUi();

                    // Only the paths are used, and the array follows the list's order.
                    var items = Items.Select(x => x.Path).ToArray();
                    if (items.Length == 0)
                    {
                        // The translated 'entschuldigung' text serves both as the title and as the
                        // button label.
                        await UserDialogs.Instance.AlertAsync(
                            TranslationsService.Translate("keine_hochzuladenden_dateien"),
                            TranslationsService.Translate("entschuldigung"),
                            TranslationsService.Translate("entschuldigung"));
                        return;
                    }

                    // ICompressImagesService is resolved from the app's service provider at call
                    // time rather than injected; the compressed paths, not the originals, are what
                    // get uploaded.
                    var compressedPaths = await App.ServiceProvider.GetService<ICompressImagesService>()
                        .Compress(items);

                    // Uses the id and transport info stored by Init; no result of this call is
                    // used.
                    _seltarelService.UploadTransportsFreightDocuments(compressedPaths.ToArray(), _leistungId,
                        _transportFullInfo);

                    // A fixed 5000 ms pause before leaving the page, during which the service-call
                    // UI from PrepareServiceCallUi stays active.
                    await Task.Delay(5000);

                    // With a fatal validation error on the transport, the cached transport list is
                    // dropped and a fresh TransportDetailViewModel for the same id is loaded. If
                    // InitialiseData returns false the method returns without popping, so the page
                    // stays open.
                    if (_transportFullInfo.ContainsFatalValidationError)
                    {
                        _transportsOverviewService.InvalidateTransportsMemory();
                        TransportDetailViewModel getTransportDetailViewModel = new(_leistungId);
                        if (await getTransportDetailViewModel.InitialiseData())
                        {
                            // The freshly loaded detail model is passed back as the pop result.
                            await CoreMethods.PopPageModel(getTransportDetailViewModel, false, true);
                        }

                        return;
                    }

                    // Normal path: pops back, passing the FreightDocuments report type to the
                    // previous page model.
                    var nullReportType = Constants.ReportType.FreightDocuments;
                    await CoreMethods.PopPageModel(nullReportType, false, true);
                }
                catch (Exception ex)
                {
	                await HandleException(ex,true);
                }
                finally
                {
                    FinishServiceCallUi();
                }
            } 
        }

        /// <summary>
        /// Removing raises CollectionChanged, so deleting the last image turns SendingEnabled off.
        /// Removing an item that is not in Items changes nothing.
        /// </summary>
        private void DeletePhoto(PhotoViewModel photoViewModel)
        {
            Items.Remove(photoViewModel);
        }

        /// <summary>
        /// Lets the user rescan or crop an already selected image. The license key is set before
        /// ScanDocument; if setting it throws, the error is handled and the image stays as it is.
        /// </summary>
        private async Task CropPhoto(PhotoViewModel photoViewModel)
        {
            try
            {
                _scanFlowService.SetLicenseKey(Constants.GeniusScanLicenseKey);
            }
            catch (Exception e)
            {
                await HandleException(e,true);
                return;
            }

            // A null result from the scan keeps the previous path.
            photoViewModel.Path = await _scanFlowService.ScanDocument(photoViewModel.Path) ?? photoViewModel.Path;
            // Assigning a new collection holding the same items raises PropertyChanged for Items,
            // which makes bound views show the updated Path.
            Items = new ObservableRangeCollection<PhotoViewModel>(Items);
        }

        /// <summary>
        /// Adds one image from a camera scan or the gallery. Order: count check against _maxFiles,
        /// license key, source choice, permissions, then scanning or processing; any step that
        /// yields no path ends the method without changing Items.
        /// </summary>
        private async Task AddPhoto()
        {
            if (Items.Count >= _maxFiles)
            {
                await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
                return;
            }

            try
            {
                _scanFlowService.SetLicenseKey(Constants.GeniusScanLicenseKey);
            }
            catch (Exception e)
            {
                await HandleException(e,true);
                return;
            }
           

            var cameraStr = TranslationsService.Translate("kamera");
            var galleryStr = TranslationsService.Translate("gallerie");

            // Choosing cancel returns a value equal to neither source label, so path stays null
            // and the method returns below.
            var result = await UserDialogs.Instance.ActionSheetAsync(
                                    TranslationsService.Translate("bildquelle_auswaehlen"),
                                    TranslationsService.Translate("abbrechen"),
                                    null,
                                    null,
                                    cameraStr,
                                    galleryStr);

            string path = null;

            if (result == cameraStr)
            {

                // The save-media permission is requested when missing, but the scan starts
                // whatever the answer is.
                if(await Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<NativeMedia.SaveMediaPermission>() != PermissionStatus.Granted)
                { 
                    await Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<NativeMedia.SaveMediaPermission>();
                }
         
                // Passed null here, whereas CropPhoto passes the path of an existing image.
                path = await _scanFlowService.ScanDocument(null); ;

            }
            else if (result == galleryStr)
            {
                // Without photo permission the method returns silently, with no alert.
                if(!await Media.GrantedPermissionsPhotos())
                {                
                    return;
                } 

                // On Android the image is picked here with MediaPicker and its file path handed to
                // ProcessImage; on other platforms ProcessImage receives null instead of a picked
                // file.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                   
                    var photo = await MediaPicker.PickPhotoAsync();
                    // A cancelled pick gives null and ends the method.
                    if(photo == null)
                    { 
                        return;
                    }

                    // A null result from ProcessImage is handled by the check below.
                    path = await _scanFlowService.ProcessImage(photo.FullPath);
                }
                else
                {
                    path = await _scanFlowService.ProcessImage(null);
                }
            }

            // Covers a cancelled sheet and scans or processing that produced no file.
            if (path == null)
            {
                return;
            }

              // Wraps the resulting path in a MAUI FileResult and converts it to a PhotoViewModel
              // through ParseAsync.
              var filesViewModel = await new FileResult(path).ParseAsync();

            // Adding raises CollectionChanged, which recomputes SendingEnabled.
            Items.Add(filesViewModel);
        }

        /// <summary>
        /// Leaves the page without passing a result back, discarding the current selection.
        /// </summary>
        private async Task Cancel()
        {
            await CoreMethods.PopPageModel(false, true);
        }

        /// <summary>
        /// Derives SendingEnabled from the item count: zero items always disables sending, and one
        /// or more enables it unless the user is a support user without write rights. For example,
        /// after deleting the only image SendingEnabled becomes false, and after an ordinary user
        /// adds one it becomes true.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Items.Count == 0)
            {
                SendingEnabled = false;
            }

            if (Items.Count > 0)
            {
                SendingEnabled = !SupportUserWithoutWritePermissions;
            }
        }

        /// <summary>
        /// Ends the guest session through GuestSession; no page navigation happens here.
        /// </summary>
        private async Task CloseGuestSession()
        {
            await GuestSession.Close();
        }

        /// <summary>
        /// Starts false, so the send button is disabled until Init or Items_CollectionChanged sees
        /// at least one item.
        /// </summary>
        private bool _sendingEnabled = false;
        private bool _supportUserWithoutWritePermissions = false;
        private bool _statusVisible = false;
        private Color _statusColorPrimary;
        private Color _statusColorBackground;
        private string _statusIcon;
        private Constants.StatusColor _statusColor;
        private string _statusTitle;
        private string _statusSubTitle1;
        private string _statusSubTitle2;
        private string _statusSubTitle3;
        private string _statusText1;
        private string _statusText2;
        private string _statusText3;
        private string _statusText4;
        private string _statusText5;
        private string _statusText6;
        private string _statusText7;
        private string _statusText8;
        private string _statusText9;
        private string _cancelText;
        private string _maxDocuments;
        private string _allowedFormats;
        private string _maxPerDocument;
        private string _maxTotal;
        private string _sendText;
        private string _emptyText;
        private string _yellow1;
        private string _yellow2;
        private string _grayText;
        /// <summary>
        /// Set by Init from the navigation data; Send uses the id and transport info for the upload
        /// and for the fatal-validation reload.
        /// </summary>
        private string _leistungId;
        private LeistungStorylineResponse _transportFullInfo;
        private FreightDocumentStatusResponse _freightDocumentStatusResponse;
        private FreightDocumentsDetailsStatus _status;
        
        private ICommand _deletePhotoCommand;
        private ICommand _cropPhotoCommand;
        private ICommand _addPhotoCommand;
        private ICommand _sendCommand;
        private ICommand _cancelCommand;
        private ICommand _closeGuestSessionCommand;


        /// <summary>
        /// Raises the dependent button color and icon properties before SendingEnabled itself, so
        /// bindings read values computed from the new flag.
        /// </summary>
        public bool SendingEnabled
        {
            get => _sendingEnabled;
            set
            {
                if (_sendingEnabled == value)
                {
                    return;
                }

                _sendingEnabled = value;
                RaisePropertyChanged(() => SendingButtonBackgroundColor);
                RaisePropertyChanged(() => SendingButtonTextColor);
                RaisePropertyChanged(() => SendingButtonIcon);
                RaisePropertyChanged(() => SendingEnabled);
            }
        }


        public bool SupportUserWithoutWritePermissions
        {
            get => _supportUserWithoutWritePermissions;
            set
            {
                if (_supportUserWithoutWritePermissions == value)
                {
                    return;
                }
                _supportUserWithoutWritePermissions = value;
                RaisePropertyChanged(() => SupportUserWithoutWritePermissions);
            }
        }

        /// <summary>
        /// Returns one fixed color while disabled and another while enabled. It is computed on each
        /// read and refreshed through SendingEnabled's setter, as are the text color and icon
        /// below.
        /// </summary>
        public Color SendingButtonBackgroundColor
        {
            get
            {
                if (!SendingEnabled)
                {
                    return Color.FromArgb("#D5D5D5");
                }

                return Color.FromArgb("#00529e");
            }
        }

        public Color SendingButtonTextColor
        {
            get
            {
                if (!SendingEnabled)
                {
                    return Color.FromArgb("#999999");
                }

                return Color.FromArgb("#ffffff");
            }
        }

        /// <summary>
        /// Image resource names for the send button: the '_gray' name while disabled and the
        /// '_white' name otherwise.
        /// </summary>
        public string SendingButtonIcon
        {
            get
            {
                if (!SendingEnabled)
                {
                    return "frachtdokumentupload_send_gray";
                }

                return "frachtdokumentupload_send_white";
            }
        }
        
        public bool StatusVisible
        {
            get => _statusVisible;
            set
            {
                if (_statusVisible == value)
                {
                    return;
                }
                _statusVisible = value;
                RaisePropertyChanged(() => StatusVisible);
            }
        }

        public Color StatusColorPrimary
        {
            get => _statusColorPrimary;
            set
            {
                if (Equals(_statusColorPrimary, value))
                {
                    return;
                }
                _statusColorPrimary = value;
                RaisePropertyChanged(() => StatusColorPrimary);
            }
        }

        public Color StatusColorBackground
        {
            get => _statusColorBackground;
            set
            {
                if (Equals(_statusColorBackground, value))
                {
                    return;
                }
                _statusColorBackground = value;
                RaisePropertyChanged(() => StatusColorBackground);
            }
        }

        /// <summary>
        /// Also raises StatusIconVisible, since that flag depends only on whether StatusIcon is
        /// blank.
        /// </summary>
        public string StatusIcon
        {
            get => _statusIcon;
            set
            {
                if (string.Equals(_statusIcon, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusIcon = value;
                RaisePropertyChanged(() => StatusIconVisible);
                RaisePropertyChanged(() => StatusIcon);
            }
        }

        public bool StatusIconVisible => !string.IsNullOrWhiteSpace(StatusIcon);

        /// <summary>
        /// Runs OnStatusColorChanged before raising StatusColor, so colors, icon and visibility are
        /// already updated when the StatusColor change is announced. Setting the current value
        /// again does nothing.
        /// </summary>
        public Constants.StatusColor StatusColor
        {
            get => _statusColor;
            set
            {
                if (_statusColor == value)
                {
                    return;
                }
                _statusColor = value;
                OnStatusColorChanged();
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// Maps StatusColor to the block's look. Red and Blue set their own colors and an icon, and
        /// Green sets its colors with an empty icon, which hides it. None hides the block and
        /// clears the title, the three subtitles, StatusText1 to StatusText3 and the icon. Any
        /// other enum value leaves everything as it is.
        /// </summary>
        private void OnStatusColorChanged()
        {
            switch (StatusColor)
            {
                case Constants.StatusColor.Red:
                    StatusColorPrimary = Color.FromArgb("#CA5E59");
                    StatusColorBackground = Color.FromArgb("#F8EBEA");
                    StatusIcon = "frachtdokumentupload_sheet_red";
                    StatusVisible = true;
                    break;
                case Constants.StatusColor.Green:
                    StatusColorPrimary = Color.FromArgb("#51A351");
                    StatusColorBackground = Color.FromArgb("#EDF6ED");
                    StatusIcon = string.Empty;
                    StatusVisible = true;
                    break;
                case Constants.StatusColor.Blue:
                    StatusColorPrimary = Color.FromArgb("#59ABC3");
                    StatusColorBackground = Color.FromArgb("#EAF4F7");
                    StatusIcon = "frachtdokumentupload_sheet_blue";
                    StatusVisible = true;
                    break;
                case Constants.StatusColor.None:
                    StatusVisible = false;
                    StatusTitle = string.Empty;
                    StatusSubTitle1 = string.Empty;
                    StatusText1 = string.Empty;
                    StatusSubTitle2 = string.Empty;
                    StatusText2 = string.Empty;
                    StatusSubTitle3 = string.Empty;
                    StatusText3 = string.Empty;
                    StatusIcon = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Like every status text property here, the setter compares ordinally, skips equal values
        /// and also raises the matching Visible flag, which is true only for non-blank text.
        /// </summary>
        public string StatusTitle
        {
            get => _statusTitle;
            set
            {
                if (string.Equals(_statusTitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusTitle = value;
                RaisePropertyChanged(() => StatusTitleVisible);
                RaisePropertyChanged(() => StatusTitle);
            }
        }

        public bool StatusTitleVisible => !string.IsNullOrWhiteSpace(StatusTitle);

        public string StatusSubTitle1
        {
            get => _statusSubTitle1;
            set
            {
                if (string.Equals(_statusSubTitle1, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusSubTitle1 = value;
                RaisePropertyChanged(() => StatusSubTitleVisible1);
                RaisePropertyChanged(() => StatusSubTitle1);
            }
        }

        public bool StatusSubTitleVisible1 => !string.IsNullOrWhiteSpace(StatusSubTitle1);

        public string StatusSubTitle2
        {
            get => _statusSubTitle2;
            set
            {
                if (string.Equals(_statusSubTitle2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusSubTitle2 = value;
                RaisePropertyChanged(() => StatusSubTitleVisible2);
                RaisePropertyChanged(() => StatusSubTitle2);
            }
        }

        public bool StatusSubTitleVisible2 => !string.IsNullOrWhiteSpace(StatusSubTitle2);

        public string StatusSubTitle3
        {
            get => _statusSubTitle3;
            set
            {
                if (string.Equals(_statusSubTitle3, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusSubTitle3 = value;
                RaisePropertyChanged(() => StatusSubTitleVisible3);
                RaisePropertyChanged(() => StatusSubTitle3);
            }
        }

        public bool StatusSubTitleVisible3 => !string.IsNullOrWhiteSpace(StatusSubTitle3);

        /// <summary>
        /// StatusText1 to StatusText3 hold the Open waiting reasons or the first Declined entry's
        /// texts; StatusText4 to StatusText9 are only filled for the second and third Declined
        /// entries.
        /// </summary>
        public string StatusText1
        {
            get => _statusText1;
            set
            {
                if (string.Equals(_statusText1, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText1 = value;
                RaisePropertyChanged(() => StatusTextVisible1);
                RaisePropertyChanged(() => StatusText1);
            }
        }

        public bool StatusTextVisible1 => !string.IsNullOrWhiteSpace(StatusText1);

        public string StatusText2
        {
            get => _statusText2;
            set
            {
                if (string.Equals(_statusText2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText2 = value;
                RaisePropertyChanged(() => StatusTextVisible2);
                RaisePropertyChanged(() => StatusText2);
            }
        }
        
        public bool StatusTextVisible2 => !string.IsNullOrWhiteSpace(StatusText2);

        public string StatusText3
        {
            get => _statusText3;
            set
            {
                if (string.Equals(_statusText3, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText3 = value;
                RaisePropertyChanged(() => StatusTextVisible3);
                RaisePropertyChanged(() => StatusText3);
            }
        }
        
        public bool StatusTextVisible3 => !string.IsNullOrWhiteSpace(StatusText3);

        public string StatusText4
        {
            get => _statusText4;
            set
            {
                if (string.Equals(_statusText4, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText4 = value;
                RaisePropertyChanged(() => StatusTextVisible4);
                RaisePropertyChanged(() => StatusText4);
            }
        }

        public bool StatusTextVisible4 => !string.IsNullOrWhiteSpace(StatusText4);

        public string StatusText5
        {
            get => _statusText5;
            set
            {
                if (string.Equals(_statusText5, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText5 = value;
                RaisePropertyChanged(() => StatusTextVisible5);
                RaisePropertyChanged(() => StatusText5);
            }
        }

        public bool StatusTextVisible5 => !string.IsNullOrWhiteSpace(StatusText5);

        public string StatusText6
        {
            get => _statusText6;
            set
            {
                if (string.Equals(_statusText6, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText6 = value;
                RaisePropertyChanged(() => StatusTextVisible6);
                RaisePropertyChanged(() => StatusText6);
            }
        }

        public bool StatusTextVisible6 => !string.IsNullOrWhiteSpace(StatusText6);

        public string StatusText7
        {
            get => _statusText7;
            set
            {
                if (string.Equals(_statusText7, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText7 = value;
                RaisePropertyChanged(() => StatusTextVisible7);
                RaisePropertyChanged(() => StatusText7);
            }
        }

        public bool StatusTextVisible7 => !string.IsNullOrWhiteSpace(StatusText7);

        public string StatusText8
        {
            get => _statusText8;
            set
            {
                if (string.Equals(_statusText8, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText8 = value;
                RaisePropertyChanged(() => StatusTextVisible8);
                RaisePropertyChanged(() => StatusText8);
            }
        }

        public bool StatusTextVisible8 => !string.IsNullOrWhiteSpace(StatusText8);

        public string StatusText9
        {
            get => _statusText9;
            set
            {
                if (string.Equals(_statusText9, value, StringComparison.Ordinal))
                {
                    return;
                }
                _statusText9 = value;
                RaisePropertyChanged(() => StatusTextVisible9);
                RaisePropertyChanged(() => StatusText9);
            }
        }

        public bool StatusTextVisible9 => !string.IsNullOrWhiteSpace(StatusText9);

        /// <summary>
        /// Translated labels set once in Init; each one raises only its own change notification.
        /// </summary>
        public string CancelText
        {
            get => _cancelText;
            set
            {
                if (string.Equals(_cancelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cancelText = value;
                RaisePropertyChanged(() => CancelText);
            }
        }

        public string MaxDocuments
        {
            get => _maxDocuments;
            set
            {
                if (string.Equals(_maxDocuments, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maxDocuments = value;
                RaisePropertyChanged(() => MaxDocuments);
            }
        }

        public string AllowedFormats
        {
            get => _allowedFormats;
            set
            {
                if (string.Equals(_allowedFormats, value, StringComparison.Ordinal))
                {
                    return;
                }

                _allowedFormats = value;
                RaisePropertyChanged(() => AllowedFormats);
            }
        }

        public string MaxPerDocument
        {
            get => _maxPerDocument;
            set
            {
                if (string.Equals(_maxPerDocument, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maxPerDocument = value;
                RaisePropertyChanged(() => MaxPerDocument);
            }
        }

        public string MaxTotal
        {
            get => _maxTotal;
            set
            {
                if (string.Equals(_maxTotal, value, StringComparison.Ordinal))
                {
                    return;
                }

                _maxTotal = value;
                RaisePropertyChanged(() => MaxTotal);
            }
        }

        public string SendText
        {
            get => _sendText;
            set
            {
                if (string.Equals(_sendText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _sendText = value;
                RaisePropertyChanged(() => SendText);
            }
        }

        public string EmptyText
        {
            get => _emptyText;
            set
            {
                if (string.Equals(_emptyText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _emptyText = value;
                RaisePropertyChanged(() => EmptyText);
            }
        }

        /// <summary>
        /// Yellow1 and Yellow2 are set in Init for every status; YellowVisible, true only for New,
        /// is the related visibility flag.
        /// </summary>
        public string Yellow1
        {
            get => _yellow1;
            set
            {
                if (string.Equals(_yellow1, value, StringComparison.Ordinal))
                {
                    return;
                }

                _yellow1 = value;
                RaisePropertyChanged(() => Yellow1);
            }
        }

        public string Yellow2
        {
            get => _yellow2;
            set
            {
                if (string.Equals(_yellow2, value, StringComparison.Ordinal))
                {
                    return;
                }
                _yellow2 = value;
                RaisePropertyChanged(() => Yellow2);
            }
        }

        public string GrayText
        {
            get => _grayText;
            set
            {
                if (string.Equals(_grayText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _grayText = value;
                RaisePropertyChanged(() => GrayText);
            }
        }


        /// <summary>
        /// These three flags depend only on Status and are raised from its setter.
        /// </summary>
        public bool IsGrayTextVisible => Status == FreightDocumentsDetailsStatus.OpenOriginal;

        public bool YellowVisible => Status == FreightDocumentsDetailsStatus.New;

        /// <summary>
        /// True for Open and Declined only; OpenOriginal, DeclinedOriginal and every other status
        /// give false.
        /// </summary>
        public bool UploadAllowed =>  Status == FreightDocumentsDetailsStatus.Open || Status == FreightDocumentsDetailsStatus.Declined;

        /// <summary>
        /// Raises the three derived flags before Status itself; Init sets it once from the mapped
        /// status string.
        /// </summary>
        public FreightDocumentsDetailsStatus Status
        {
            get => _status;
            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
                RaisePropertyChanged(() => IsGrayTextVisible);
                RaisePropertyChanged(() => YellowVisible);
                RaisePropertyChanged(() => UploadAllowed);
                RaisePropertyChanged(() => Status);
            }
        }

        /// <summary>
        /// Command properties are assigned once in the constructor; the setters only notify when a
        /// different instance is assigned.
        /// </summary>
        public ICommand DeletePhotoCommand
        {
            get => _deletePhotoCommand;
            set
            {
                if (Equals(_deletePhotoCommand, value))
                {
                    return;
                }

                _deletePhotoCommand = value;
                RaisePropertyChanged(() => DeletePhotoCommand);
            }
        }

        public ICommand CropPhotoCommand
        {
            get => _cropPhotoCommand;
            set
            {
                if (Equals(_cropPhotoCommand, value))
                {
                    return;
                }

                _cropPhotoCommand = value;
                RaisePropertyChanged(() => CropPhotoCommand);
            }
        }

        public ICommand AddPhotoCommand
        {
            get => _addPhotoCommand;
            set
            {
                if (Equals(_addPhotoCommand, value))
                {
                    return;
                }

                _addPhotoCommand = value;
                RaisePropertyChanged(() => AddPhotoCommand);
            }
        }

        public ICommand SendCommand
        {
            get => _sendCommand;
            set
            {
                if (Equals(_sendCommand, value))
                {
                    return;
                }

                _sendCommand = value;
                RaisePropertyChanged(() => SendCommand);
            }
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                RaisePropertyChanged(() => CancelCommand);
            }
        }


        /// <summary>
        /// Bound to CloseGuestSession, which does not depend on Items or on the status.
        /// </summary>
        public ICommand CloseGuestSessionCommand
        {
            get => _closeGuestSessionCommand;
            set
            {
                if (Equals(_closeGuestSessionCommand, value))
                {
                    return;
                }

                _closeGuestSessionCommand = value;
                RaisePropertyChanged(() => CloseGuestSessionCommand);
            }
        }


    }
}
