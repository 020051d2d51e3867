/*
 * Drives the page where a driver reports a trailer check as OK by attaching photos and an optional
 * comment and then sending them. Init must receive an object array holding the service id, the
 * milestone detail and the transport info, in that order. Every change to Items runs
 * Items_CollectionChanged, which keeps ShowEmpty and SendingEnabled in step, so sending needs two
 * to four photos and write rights. Send compresses the photos and starts the upload. It then
 * either opens the confirm-trailer-pickup popup or navigates back in one of several ways,
 * depending on the transport info. Cropping leaves through CropPhoto and comes back through
 * ReverseInit with an old and new path pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Seltarel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class TrailercheckOkPageModel : BasePageModel
{
    private readonly ISeltarelService _seltarelService;
    private readonly ITransportsOverviewService _transportsOverviewService;
    private readonly ISettingsRepository _settingsRepository;
    /// <summary>
    /// AddPhoto refuses a fifth photo with an alert, and Items_CollectionChanged needs at least two
    /// before sending, so a report carries two to four photos.
    /// </summary>
    private const int _maxFiles = 4;
    /// <summary>
    /// Set on the first appearance so that later appearances only call EnableGpsLocationService. It
    /// is reset to false on Android while the compliance location flag is not allowed, so the full
    /// enabling path runs again next time.
    /// </summary>
    private bool _isGpsEnabled;

    public TrailercheckOkPageModel(
        ISeltarelService seltarelService,
        ITransportsOverviewService transportsOverviewService,
        ISettingsRepository settingsRepository
    )
    {
        _seltarelService = seltarelService;
        _transportsOverviewService = transportsOverviewService;
        _settingsRepository = settingsRepository;

        DeletePhotoCommand = new Command<PhotoViewModel>(p => Delete(p));
        CropPhotoCommand = new Command<PhotoViewModel>(async p => await CropPhoto(p));
        AddPhotoCommand = new Command(async () => await AddPhoto());
        CancelCommand = new Command(async () => await Cancel());
        SendCommand = new Command(async () => await Send());
        CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());

        // Without this subscription ShowEmpty and SendingEnabled would not follow adds, removals
        // or replacements made by the commands and by OnViewAppeared.
        Items.CollectionChanged += Items_CollectionChanged;
    }

    private ObservableRangeCollection<PhotoViewModel> _items = new();

    public ObservableRangeCollection<PhotoViewModel> Items
    {
        get => _items;
        set
        {
            if (Equals(_items, value))
                return;
            _items = value;
            RaisePropertyChanged(nameof(Items));
        }
    }

    private bool _sendingEnabled;

    /// <summary>
    /// The button colours and icon are computed from this flag and have no setters of their own, so
    /// the setter raises their change notifications too.
    /// </summary>
    public bool SendingEnabled
    {
        get => _sendingEnabled;
        set
        {
            if (_sendingEnabled == value)
                return;
            _sendingEnabled = value;
            RaisePropertyChanged(nameof(SendingButtonBackgroundColor));
            RaisePropertyChanged(nameof(SendingButtonTextColor));
            RaisePropertyChanged(nameof(SendingButtonIcon));
            RaisePropertyChanged(nameof(SendingEnabled));
        }
    }

    /// <summary>
    /// Set in Init for support users who lack the SUPPORTTOOL_LT_CN_WRITE right. While it is true,
    /// SendingEnabled stays false whatever the photo count.
    /// </summary>
    private bool _supportUserWithoutWritePermissions;

    public bool SupportUserWithoutWritePermissions
    {
        get => _supportUserWithoutWritePermissions;
        set
        {
            if (_supportUserWithoutWritePermissions == value)
                return;
            _supportUserWithoutWritePermissions = value;
            RaisePropertyChanged(nameof(SupportUserWithoutWritePermissions));
        }
    }

    /// <summary>
    /// Enabled state uses the blue background, disabled state the grey one. The text colour and
    /// icon below switch on the same flag.
    /// </summary>
    public Color SendingButtonBackgroundColor =>
        SendingEnabled
            ? Color.FromArgb("#00529e")
            : Color.FromArgb("#D5D5D5");

    public Color SendingButtonTextColor =>
        SendingEnabled ? Color.FromArgb("#ffffff") : Color.FromArgb("#999999");

    public string SendingButtonIcon =>
        SendingEnabled ? "frachtdokumentupload_send_white" : "frachtdokumentupload_send_gray";

    private Color _statusColorPrimary = Color.FromArgb("#59ABC3");

    public Color StatusColorPrimary
    {
        get => _statusColorPrimary;
        set
        {
            if (Equals(_statusColorPrimary, value))
                return;
            _statusColorPrimary = value;
            RaisePropertyChanged(nameof(StatusColorPrimary));
        }
    }

    private Color _statusColorBackground = Color.FromArgb("#EAF4F7");

    public Color StatusColorBackground
    {
        get => _statusColorBackground;
        set
        {
            if (Equals(_statusColorBackground, value))
                return;
            _statusColorBackground = value;
            RaisePropertyChanged(nameof(StatusColorBackground));
        }
    }

    private string _statusTitle;

    public string StatusTitle
    {
        get => _statusTitle;
        set
        {
            if (string.Equals(_statusTitle, value, StringComparison.Ordinal))
                return;
            _statusTitle = value;
            RaisePropertyChanged(nameof(StatusTitle));
        }
    }

    private string _statusText1;

    public string StatusText1
    {
        get => _statusText1;
        set
        {
            if (string.Equals(_statusText1, value, StringComparison.Ordinal))
                return;
            _statusText1 = value;
            RaisePropertyChanged(nameof(StatusText1));
        }
    }

    private bool _showEmpty = true;

    public bool ShowEmpty
    {
        get => _showEmpty;
        set
        {
            if (_showEmpty == value)
                return;
            _showEmpty = value;
            RaisePropertyChanged(nameof(ShowEmpty));
        }
    }

    private string _cancelText;

    public string CancelText
    {
        get => _cancelText;
        set
        {
            if (string.Equals(_cancelText, value, StringComparison.Ordinal))
                return;
            _cancelText = value;
            RaisePropertyChanged(nameof(CancelText));
        }
    }

    private string _maxDocuments;

    public string MaxDocuments
    {
        get => _maxDocuments;
        set
        {
            if (string.Equals(_maxDocuments, value, StringComparison.Ordinal))
                return;
            _maxDocuments = value;
            RaisePropertyChanged(nameof(MaxDocuments));
        }
    }

    private string _allowedFormats;

    public string AllowedFormats
    {
        get => _allowedFormats;
        set
        {
            if (string.Equals(_allowedFormats, value, StringComparison.Ordinal))
                return;
            _allowedFormats = value;
            RaisePropertyChanged(nameof(AllowedFormats));
        }
    }

    private string _maxPerDocument;

    public string MaxPerDocument
    {
        get => _maxPerDocument;
        set
        {
            if (string.Equals(_maxPerDocument, value, StringComparison.Ordinal))
                return;
            _maxPerDocument = value;
            RaisePropertyChanged(nameof(MaxPerDocument));
        }
    }

    private string _maxTotal;

    public string MaxTotal
    {
        get => _maxTotal;
        set
        {
            if (string.Equals(_maxTotal, value, StringComparison.Ordinal))
                return;
            _maxTotal = value;
            RaisePropertyChanged(nameof(MaxTotal));
        }
    }

    private string _sendText;

    public string SendText
    {
        get => _sendText;
        set
        {
            if (string.Equals(_sendText, value, StringComparison.Ordinal))
                return;
            _sendText = value;
            RaisePropertyChanged(nameof(SendText));
        }
    }

    private string _emptyText;

    public string EmptyText
    {
        get => _emptyText;
        set
        {
            if (string.Equals(_emptyText, value, StringComparison.Ordinal))
                return;
            _emptyText = value;
            RaisePropertyChanged(nameof(EmptyText));
        }
    }

    private string _editorLabel;

    public string EditorLabel
    {
        get => _editorLabel;
        set
        {
            if (string.Equals(_editorLabel, value, StringComparison.Ordinal))
                return;
            _editorLabel = value;
            RaisePropertyChanged(nameof(EditorLabel));
        }
    }

    private string _editorPlaceholder;

    public string EditorPlaceholder
    {
        get => _editorPlaceholder;
        set
        {
            if (string.Equals(_editorPlaceholder, value, StringComparison.Ordinal))
                return;
            _editorPlaceholder = value;
            RaisePropertyChanged(nameof(EditorPlaceholder));
        }
    }

    private string _comment;

    public string Comment
    {
        get => _comment;
        set
        {
            if (string.Equals(_comment, value, StringComparison.Ordinal))
                return;
            _comment = value;
            RaisePropertyChanged(nameof(Comment));
        }
    }

    private ICommand _deletePhotoCommand;

    public ICommand DeletePhotoCommand
    {
        get => _deletePhotoCommand;
        set
        {
            if (Equals(_deletePhotoCommand, value))
                return;
            _deletePhotoCommand = value;
            RaisePropertyChanged(nameof(DeletePhotoCommand));
        }
    }

    private ICommand _cropPhotoCommand;

    public ICommand CropPhotoCommand
    {
        get => _cropPhotoCommand;
        set
        {
            if (Equals(_cropPhotoCommand, value))
                return;
            _cropPhotoCommand = value;
            RaisePropertyChanged(nameof(CropPhotoCommand));
        }
    }

    private ICommand _addPhotoCommand;

    public ICommand AddPhotoCommand
    {
        get => _addPhotoCommand;
        set
        {
            if (Equals(_addPhotoCommand, value))
                return;
            _addPhotoCommand = value;
            RaisePropertyChanged(nameof(AddPhotoCommand));
        }
    }

    private ICommand _cancelCommand;

    public ICommand CancelCommand
    {
        get => _cancelCommand;
        set
        {
            if (Equals(_cancelCommand, value))
                return;
            _cancelCommand = value;
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    private ICommand _sendCommand;

    public ICommand SendCommand
    {
        get => _sendCommand;
        set
        {
            if (Equals(_sendCommand, value))
                return;
            _sendCommand = value;
            RaisePropertyChanged(nameof(SendCommand));
        }
    }

    private ICommand _closeGuestSessionCommand;

    public ICommand CloseGuestSessionCommand
    {
        get => _closeGuestSessionCommand;
        set
        {
            if (Equals(_closeGuestSessionCommand, value))
                return;
            _closeGuestSessionCommand = value;
            RaisePropertyChanged(nameof(CloseGuestSessionCommand));
        }
    }

    /// <summary>
    /// Filled from the Init data array. The two confirm-trailer-pickup fields below are filled only
    /// in Send, when a matching milestone action is found.
    /// </summary>
    private string _leistungId;
    private MilestoneDetail _milestoneDetail;
    private LeistungStorylineResponse _transportFullInfo;
    private string _confirmTrailerPickupMilestoneActionArt;
    private string _confirmTrailerPickupMilestoneActionOpenKey;

    /// <summary>
    /// The support-user check runs before the data array is read, so the write-rights flag is known
    /// before SendingEnabled is worked out again. A data array with fewer than three entries, or
    /// with entries of other types, makes the indexing or casts below throw.
    /// </summary>
    public override async void Init(object initData)
    {
        if (await _settingsRepository.GetIsSupportUser())
        {
            var user = await _settingsRepository.GetUser();
            if (!user.Rights.HasPermissions(UserRights.SUPPORTTOOL_LT_CN_WRITE))
                SupportUserWithoutWritePermissions = true;
        }

        // Items may already hold photos whose change handler ran before the rights flag was set,
        // so the send state is worked out again here with the flag known.
        if (Items.Count >= 2)
            SendingEnabled = !SupportUserWithoutWritePermissions;

        base.Init(initData);
        // Index order is the contract with the pushing page: 0 is the service id string, 1 the
        // MilestoneDetail, 2 the LeistungStorylineResponse.
        var data = initData as object[];
        _leistungId = (string)data[0];
        _milestoneDetail = (MilestoneDetail)data[1];
        _transportFullInfo = (LeistungStorylineResponse)data[2];
        Title = TranslationsService.Translate("trailercheck");
        SendText = TranslationsService.Translate("senden");
        CancelText = TranslationsService.Translate("abbrechen");
        MaxDocuments = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
        AllowedFormats = TranslationsService.Translate("erlaubte_dateiformate");
        MaxPerDocument = TranslationsService.Translate("max_groesse_pro_dokument");
        MaxTotal = TranslationsService.Translate("max_groesse_gesamt");
        EmptyText = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
        // Builds the label as the translated remarks word followed by the translated optional word
        // in parentheses.
        EditorLabel = TranslationsService.Translate("anmerkungen") + " (" + TranslationsService.Translate("optional") + ")";
        EditorPlaceholder = TranslationsService.Translate("nachricht");
        StatusTitle = TranslationsService.Translate("hinweis");
        StatusText1 = TranslationsService.Translate("bitte_2_fotos_4_trailerzustand");
    }

    /// <summary>
    /// Data returned from the crop page is handled only when it is a string array of old and new
    /// path. Any other returned value is ignored.
    /// </summary>
    public override void ReverseInit(object returnedData)
    {
        base.ReverseInit(returnedData);

        if (returnedData is not string[] images)
            return;
        RefreshImage(images);
    }

    protected override async Task OnViewAppeared()
    {
        // Refills Items with a copy of its own contents, so a collection change fires with the
        // same photos and bound views and the change handler read them again.
        Items.ReplaceRange(new List<PhotoViewModel>(Items));
        await base.OnViewAppeared();

        // On the first appearance GPS is enabled through the fleet helper. Later appearances only
        // make sure the location service is running.
        if (!_isGpsEnabled)
        {
            _isGpsEnabled = true;
            // The command handed over runs this method again, so the page goes through the GPS
            // path once more when the helper invokes it.
            await Fleet.EnableGpsLocation(new Command(async () => await OnViewAppeared()));
            if (
                DeviceInfo.Platform == DevicePlatform.Android
                && !await SettingsRepository.GetIsAllowedGoogleComplianceLocationAsync()
            )
            {
                //try again once permission is allowed
                _isGpsEnabled = false;
                return;
            }
        }
        else
        {
            await Fleet.EnableGpsLocationService();
        }
    }

    /// <summary>
    /// Does nothing unless at least two photos are present and the user has write rights. The try
    /// and finally pair makes FinishServiceCallUi run on every return path and on exceptions.
    /// </summary>
    private async Task Send()
    {
        if (!SendingEnabled)
            return;

        try
        {
            PrepareServiceCallUi();

            var report = new SeltarelTrailerCheckOkReport();
            var pictures = new List<SeltarelTrailerCheckPicture>();
            // Paths are taken in display order. One picture with a fresh file name is built for
            // each element the compress service returns.
            var images = Items.Select(x => x.Path).ToArray();

            var compressedImageDataArray = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(images);
            foreach (var compressedImageData in compressedImageDataArray)
            {
                var picture = new SeltarelTrailerCheckPicture { Data = compressedImageData, Name = NewImageFilename() };
                pictures.Add(picture);
            }
            report.Pictures = pictures.ToArray();

            // Passes the comment, the report with its pictures, the service id and the transport
            // info to the upload service before the fixed wait below.
            _seltarelService.UploadTransportsTrailerCheck(false, Comment, report, _leistungId, _transportFullInfo);

            // Each send waits five seconds here before any milestone check or navigation happens.
            await Task.Delay(5000);

            // Looks for the first milestone action whose open key equals the name of
            // confirm_trailer_pickup and that has no available timestamp. Its action kind and key
            // are kept for the popup.
            var milestone = false;
            //Check if confirm milestone is visible
            if (_milestoneDetail?.MilestoneActions is not null)
            {
                foreach (var trailerAction in _milestoneDetail.MilestoneActions)
                {
                    if (
                        trailerAction.MilestoneActionOpenKey
                            == MilestoneActionEvent.confirm_trailer_pickup.ToString()
                        && !trailerAction.IsAvailableTimestamp
                    )
                    {
                        milestone = true;
                        _confirmTrailerPickupMilestoneActionArt = trailerAction.ActionArt;
                        _confirmTrailerPickupMilestoneActionOpenKey = trailerAction.MilestoneActionOpenKey;
                        break;
                    }
                }
            }

            if (milestone)
            {
                // Polls every 100 ms while the document upload toast is visible. The loop has no
                // upper bound, so it waits as long as the flag stays set.
                while (App.IsVisibleDocumentUploadToast)
                    await Task.Delay(100);

                // The popup page model reads this array in this order: service id, milestone
                // detail, action kind, open key.
                var data = new object[] {
                        _leistungId,
                        _milestoneDetail,
                        _confirmTrailerPickupMilestoneActionArt,
                        _confirmTrailerPickupMilestoneActionOpenKey};
                // The push is posted to the main thread and not awaited, so Send returns at once
                // and the finally block runs before the popup appears.
                MainThread.BeginInvokeOnMainThread(async () =>
                    await CoreMethods.PushPageModel<ConfirmTrailerPickupPopUpPageModel>(data, true, true)
                );
                return;
            }

            var LeistungsId = _transportFullInfo.LeistungsId;
            var PositionsNummer = _transportFullInfo.PositionsNummer;

            // True when a trailer plate is set but both the service id and the position number are
            // null or empty. For example, a plate with no service id and no position number gives
            // true, while the same plate with a service id gives false.
            var createEmptyTrailer =
                !string.IsNullOrEmpty(_transportFullInfo.Trailer?.TrailerKennzeichen)
                && string.IsNullOrEmpty(LeistungsId)
                && string.IsNullOrEmpty(PositionsNummer);

            // The trailer check page is removed from navigation here only for a normal transport
            // without a fatal validation error. The empty-trailer case handles it below.
            if (!createEmptyTrailer && !_transportFullInfo.ContainsFatalValidationError)
            {
                Helpers.Transports.RemoveTrailerCheckPageFromNavigation();
            }

            if (createEmptyTrailer)
            {
                // An empty trailer goes back to the root without animation and switches the
                // selected root to the trailer check info page.
                await CoreMethods.PopToRoot(animate: false);
                await CoreMethods.SwitchSelectedRootPageModel<TrailercheckInfoPageModel>();
            }
            else
            {
                // On a fatal validation error the cached transports are invalidated and a fresh
                // detail view model is loaded. It is handed back only if InitialiseData returns
                // true, and the method returns either way.
                if (_transportFullInfo.ContainsFatalValidationError)
                {
                    _transportsOverviewService.InvalidateTransportsMemory();
                    var viewModel = new TransportDetailViewModel(_leistungId);
                    if (await viewModel.InitialiseData())
                    {
                        // reload viewmodel on popping back
                        await CoreMethods.PopPageModel(viewModel, false, true);
                    }
                    return;
                }
                else
                {
                    // The report type is passed back as returned data to the previous page's
                    // ReverseInit.
                    var data = Helpers.Constants.ReportType.TrailerCheckOk;
                    await CoreMethods.PopPageModel(data, false, true);
                }
            }

            // Reached with a fatal error only in the empty-trailer case, because the normal path
            // has already returned or passed a false flag. It reloads the detail view model after
            // the root switch above.
            if (_transportFullInfo.ContainsFatalValidationError)
            {
                _transportsOverviewService.InvalidateTransportsMemory();
                var viewModel = new TransportDetailViewModel(_leistungId);
                if (await viewModel.InitialiseData())
                {
                    // clear trailercheck page from navigation stacks to prevent popping back to trailercheck page
                    Helpers.Transports.RemoveTrailerCheckPageFromNavigation();
                    // reload viewmodel on popping back
                    await CoreMethods.PopPageModel(viewModel, false, true);
                }
                return;
            }
        }
        catch (Exception e)
        {
            // Exceptions go to the base handler, and an analytics event is logged with a fixed
            // name.
            await HandleException(e);
            App.Firebase.LogEvent("WGS_error_message");
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    /// <summary>
    /// Removing a photo fires the change handler, so dropping below two photos turns sending off
    /// again.
    /// </summary>
    private void Delete(PhotoViewModel photo)
    {
        Items.Remove(photo);
    }

    /// <summary>
    /// The crop page gets only the photo's path. The cropped result comes back through ReverseInit.
    /// </summary>
    private async Task CropPhoto(PhotoViewModel photo)
    {
        await CoreMethods.PushPageModel<CropPageModel>(photo.Path);
    }

    /// <summary>
    /// Pops without returned data, so the previous page receives no report type.
    /// </summary>
    private async Task Cancel()
    {
        await CoreMethods.PopPageModel(false, true);
    }

    /// <summary>
    /// Checks the four-photo limit first, then asks for camera or gallery and adds the chosen
    /// image. A cancelled choice or a denied gallery permission leaves tempImage null and adds
    /// nothing.
    /// </summary>
    private async Task AddPhoto()
    {
        if (Items.Count >= _maxFiles)
        {
            await UserDialogs.Instance.AlertAsync(
                TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"),
                TranslationsService.Translate("upload_neu"),
                TranslationsService.Translate("ok")
            );
            return;
        }

        FileResult tempImage = null;

        var cameraStr = TranslationsService.Translate("kamera");
        var galleryStr = TranslationsService.Translate("gallerie");

        var result = await UserDialogs.Instance.ActionSheetAsync(
            TranslationsService.Translate("bildquelle_auswaehlen"),
            TranslationsService.Translate("abbrechen"),
            null,
            null,
            cameraStr,
            galleryStr
        );

        // The choice is matched against the same translated strings shown in the sheet. The cancel
        // button or a dismissal matches neither branch.
        if (result == cameraStr)
        {
            // The permission request's result is not checked. Capture goes ahead either way, and
            // any failure to save into the gallery is only written to the console.
            if (
                await Permissions.CheckStatusAsync<NativeMedia.SaveMediaPermission>()
                != PermissionStatus.Granted
            )
            {
                await Permissions.RequestAsync<NativeMedia.SaveMediaPermission>();
            }
            tempImage = await Helpers.Media.CapturePhotoAsync();
            try
            {
                // When capture returns null, this call throws into the catch below, and the null
                // check after the branches then returns without adding a photo.
                var stream = await tempImage.OpenReadAsync();
                await NativeMedia.MediaGallery.SaveAsync(
                    NativeMedia.MediaFileType.Image,
                    stream,
                    "GALROVEX.jpg"
                );
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (result == galleryStr)
        {
            // The picker opens only after the photo permission helper reports success.
            if (await Helpers.Media.GrantedPermissionsPhotos())
            {
                tempImage = await MediaPicker.PickPhotoAsync();
            }
        }

        if (tempImage == null)
            return;

        // The picked or captured file is turned into a PhotoViewModel. Adding it fires the change
        // handler, which can turn sending on.
        var photo = await tempImage.ParseAsync();

        Items.Add(photo);
    }

    /// <summary>
    /// ShowEmpty is true only for zero photos. Sending needs two or more photos and write rights.
    /// For example, one photo gives false, two photos for a normal user give true, and three photos
    /// for a support user without write rights give false.
    /// </summary>
    private void Items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (Items.Count == 0)
        {
            ShowEmpty = true;
        }
        else
        {
            ShowEmpty = false;
        }
        if (Items.Count >= 2)
        {
            SendingEnabled = !SupportUserWithoutWritePermissions;
        }
        else
        {
            SendingEnabled = false;
        }
    }

    /// <summary>
    /// Expects at least two entries, old path first and new path second. On iOS nothing is changed.
    /// Otherwise each photo on the old path moves to the new path but keeps the old file name as
    /// its Name, so /x/a.jpg cropped to /x/b.jpg shows as a.jpg.
    /// </summary>
    private void RefreshImage(string[] images)
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
            return;

        var oldPath = images[0];
        var newPath = images[1];

        foreach (var item in Items)
        {
            if (item.Path == oldPath)
            {
                item.Path = newPath;
                item.Name = Path.GetFileName(oldPath);
            }
        }
    }

    /// <summary>
    /// Ends the guest session through the shared GuestSession helper.
    /// </summary>
    private async Task CloseGuestSession()
    {
        await GuestSession.Close();
    }
}
