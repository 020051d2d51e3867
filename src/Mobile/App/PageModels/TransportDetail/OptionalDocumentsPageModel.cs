/*
 * Page model for a screen where the user collects up to eight photos from the camera or gallery,
 * adds an optional comment and sends them as optional documents for one transport. Init expects an
 * object array holding the transport id string and its LeistungStorylineResponse, fills every
 * label from translations and checks whether a support user lacks write rights. Changes to Items
 * drive ShowEmpty and SendingEnabled, and SendingEnabled in turn drives the send button's colours
 * and icon. Cropping pushes CropPageModel with a photo path, and the result comes back through
 * ReverseInit as an old and new path pair. Send compresses the photos, names them from the
 * position number and date, hands the request to the service and pops the page.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;
using System.Threading.Tasks;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using Microsoft.Extensions.DependencyInjection;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using System.IO;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Shared.Models.Authentication;
using Plugin.Firebase.Analytics;
using Newtonsoft.Json;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class OptionalDocumentsPageModel : BasePageModel
{
    /// <summary>
    /// Gate checked by Send; it is written only through SendingEnabled, from Init and
    /// Items_CollectionChanged.
    /// </summary>
    bool _sendingEnabled;

    /// <summary>
    /// The constructor subscribes Items_CollectionChanged to this initial instance; a collection
    /// later assigned through the Items setter does not receive that subscription.
    /// </summary>
    ObservableRangeCollection<PhotoViewModel> _items = new ObservableRangeCollection<PhotoViewModel>();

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
            RaisePropertyChanged(nameof(Items));
        }
    }

    /// <summary>
    /// AddPhoto refuses once Items.Count reaches this value, so with eight photos listed, a ninth
    /// attempt shows an alert and adds nothing.
    /// </summary>
    const int _maxFiles = 8;
    /// <summary>
    /// The setter also raises change notifications for the three button properties because they
    /// have no backing fields and are computed from SendingEnabled on each read.
    /// </summary>
    public bool SendingEnabled { get => _sendingEnabled; set {
        if (_sendingEnabled == value)
        {
            return;
        }

        _sendingEnabled = value;
        RaisePropertyChanged(nameof(SendingButtonBackgroundColor));
        RaisePropertyChanged(nameof(SendingButtonTextColor));
        RaisePropertyChanged(nameof(SendingButtonIcon));
        RaisePropertyChanged(nameof(SendingEnabled));
    } }

    bool _supportUserWithoutWritePermissions;

    /// <summary>
    /// Set to true in Init for a support user without SUPPORTTOOL_LT_CN_WRITE; while true,
    /// SendingEnabled stays false however many photos are listed.
    /// </summary>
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
            RaisePropertyChanged(nameof(SupportUserWithoutWritePermissions));
        }
    }

    /// <summary>
    /// Grey when sending is disabled, blue when enabled; recomputed on every read.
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
    /// Returns an image resource name, the grey variant while disabled and the white variant while
    /// enabled.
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

    /// <summary>
    /// Default colours of the status hint box; nothing in this class changes them after
    /// construction.
    /// </summary>
    Color _statusColorPrimary = Color.FromArgb("#59ABC3");
    public Color StatusColorPrimary { get => _statusColorPrimary; set {
        if (Equals(_statusColorPrimary, value))
        {
            return;
        }

        _statusColorPrimary = value;
        RaisePropertyChanged(nameof(StatusColorPrimary));
    } }

    Color _statusColorBackground = Color.FromArgb("#EAF4F7");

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
            RaisePropertyChanged(nameof(StatusColorBackground));
        }
    }

    string _statusTitle = default!;
    public string StatusTitle { get => _statusTitle; set {
        if (string.Equals(_statusTitle, value, StringComparison.Ordinal))
        {
            return;
        }

        _statusTitle = value;
        RaisePropertyChanged(nameof(StatusTitle));
    } }

    string _statusText1 = default!;
    public string StatusText1 { get => _statusText1; set {
        if (string.Equals(_statusText1, value, StringComparison.Ordinal))
        {
            return;
        }

        _statusText1 = value;
        RaisePropertyChanged(nameof(StatusText1));
    } }

    /// <summary>
    /// Starts true because Items starts empty and CollectionChanged has not fired yet.
    /// </summary>
    bool _showEmpty = true;
    public bool ShowEmpty { get => _showEmpty; set {
        if (_showEmpty == value)
        {
            return;
        }

        _showEmpty = value;
        RaisePropertyChanged(nameof(ShowEmpty));
    } }

    private string _cancelText = default!;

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
            RaisePropertyChanged(nameof(CancelText));
        }
    }

    private string _maxDocuments = default!;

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
            RaisePropertyChanged(nameof(MaxDocuments));
        }
    }

    private string _allowedFormats = default!;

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
            RaisePropertyChanged(nameof(AllowedFormats));
        }
    }

    private string _maxPerDocument = default!;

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
            RaisePropertyChanged(nameof(MaxPerDocument));
        }
    }

    private string _maxTotal = default!;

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
            RaisePropertyChanged(nameof(MaxTotal));
        }
    }

    private string _sendText = default!;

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
            RaisePropertyChanged(nameof(SendText));
        }
    }

    private string _emptyText = default!;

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
            RaisePropertyChanged(nameof(EmptyText));
        }
    }

    private string _editorLabel = default!;

    public string EditorLabel
    {
        get => _editorLabel;
        set
        {
            if (string.Equals(_editorLabel, value, StringComparison.Ordinal))
            {
                return;
            }

            _editorLabel = value;
            RaisePropertyChanged(nameof(EditorLabel));
        }
    }

    private string _editorPlaceholder = default!;

    public string EditorPlaceholder
    {
        get => _editorPlaceholder;
        set
        {
            if (string.Equals(_editorPlaceholder, value, StringComparison.Ordinal))
            {
                return;
            }

            _editorPlaceholder = value;
            RaisePropertyChanged(nameof(EditorPlaceholder));
        }
    }

    private string _comment = default!;

    public string Comment
    {
        get => _comment;
        set
        {
            if (string.Equals(_comment, value, StringComparison.Ordinal))
            {
                return;
            }

            _comment = value;
            RaisePropertyChanged(nameof(Comment));
        }
    }

    /// <summary>
    /// Taken from the first element of Init's data and sent as the request's OrderId.
    /// </summary>
    string _leistungId = default!;
    /// <summary>
    /// Taken from the second element of Init's data; its PositionsNummer prefixes the file names,
    /// and the object is passed on to the upload call.
    /// </summary>
    LeistungStorylineResponse _transportFullInfo = default!;

    private ICommand _deletePhotoCommand = default!;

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
            RaisePropertyChanged(nameof(DeletePhotoCommand));
        }
    }

    private ICommand? _cropPhotoCommand;

    public ICommand CropPhotoCommand
    {
        get => _cropPhotoCommand!;
        set
        {
            if (Equals(_cropPhotoCommand, value))
            {
                return;
            }

            _cropPhotoCommand = value;
            RaisePropertyChanged(nameof(CropPhotoCommand));
        }
    }

    private ICommand _addPhotoCommand = default!;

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
            RaisePropertyChanged(nameof(AddPhotoCommand));
        }
    }

    private ICommand _sendCommand = default!;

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
            RaisePropertyChanged(nameof(SendCommand));
        }
    }

    private ICommand _cancelCommand = default!;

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
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    private ICommand _closeGuestSessionCommand = default!;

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
            RaisePropertyChanged(nameof(CloseGuestSessionCommand));
        }
    }


    private readonly ISeltarelService _seltarelService;
    private readonly ISettingsRepository _settingsRepository;

    /// <summary>
    /// Each command wraps one private method; the asynchronous ones are awaited inside their
    /// lambdas so the work runs when the command executes.
    /// </summary>
    public OptionalDocumentsPageModel(ISeltarelService seltarelService, ISettingsRepository settingsRepository)
    {
        _seltarelService = seltarelService;
        _settingsRepository = settingsRepository;
        DeletePhotoCommand = new Command<PhotoViewModel>((p) => DeletePhoto(p));
        CropPhotoCommand = new Command<PhotoViewModel>(async (p) => await CropPhoto(p));
        AddPhotoCommand = new Command(async () => await AddPhoto());
        CancelCommand = new Command(async () => await Cancel());
        SendCommand = new Command(async () => await Send());
        CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());
        Items.CollectionChanged += Items_CollectionChanged;
    }

    /// <summary>
    /// Init is async void, so everything after the first await runs after the caller has already
    /// returned, and an exception thrown there does not reach the caller.
    /// </summary>
    public override async void Init(object initData)
    {
        bool isSupportUser = await _settingsRepository.GetIsSupportUser();

        if (isSupportUser)
        {
            var user = await _settingsRepository.GetUser();

            // Only support users are checked; for other users the flag stays false and sending
            // depends solely on having photos.
            if (false == user.Rights!.HasPermissions(UserRights.SUPPORTTOOL_LT_CN_WRITE))
            {
                SupportUserWithoutWritePermissions = true;
            }
        }

        // Reapplies the permission flag in case Items already holds photos, because
        // CollectionChanged may have enabled sending before the flag was known.
        if (Items.Count > 0)
        {
            SendingEnabled = !SupportUserWithoutWritePermissions;
        }
        
        base.Init(initData);
        // initData must be an object array with a string at index 0 and a
        // LeistungStorylineResponse at index 1; any other shape makes the casts throw.
        object[] arr = (initData as object[])!;
        _leistungId = (string)arr[0];
        _transportFullInfo = (LeistungStorylineResponse)arr[1];

        Title = TranslationsService.Translate("optionale_dokumente_uebermitteln");
        SendText = TranslationsService.Translate("senden");
        CancelText = TranslationsService.Translate("abbrechen");
        MaxDocuments = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
        AllowedFormats = TranslationsService.Translate("erlaubte_dateiformate");
        MaxPerDocument = TranslationsService.Translate("max_groesse_pro_dokument");
        MaxTotal = TranslationsService.Translate("max_groesse_gesamt");
        EmptyText = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
        // Joins two translations, for example "Remarks" and "optional" become "Remarks
        // (optional)".
        EditorLabel = TranslationsService.Translate("anmerkungen") + " (" + TranslationsService.Translate("optional") + ")";
        EditorPlaceholder = TranslationsService.Translate("nachricht");
        StatusTitle = TranslationsService.Translate("hinweis");
        StatusText1 = TranslationsService.Translate("dokumente_fotos_fuer_abrechnung_herangezogen");

    }

    /// <summary>
    /// returnedData is expected to be a string array holding the old path at index 0 and the new
    /// path at index 1.
    /// </summary>
    public override void ReverseInit(object returnedData)
    {
        base.ReverseInit(returnedData);
        string[] arr = (returnedData as string[])!;
        RefreshImage(arr);
    }

    protected async override Task OnViewAppeared()
    {
        // Re-fills the collection with the same items so the list redraws changed paths and
        // CollectionChanged recomputes ShowEmpty and SendingEnabled; a separate list copy is
        // passed so the items are not read from the collection being replaced.
        Items.ReplaceRange(new List<PhotoViewModel>(Items));
        await base.OnViewAppeared();
    }

    async Task Send()
    {
        // The send command can always execute, so this check is what stops sending with no photos
        // or without write rights.
        if (!SendingEnabled)
        {
            return;
        }

        try
        {
            // Paired with FinishServiceCallUi in finally, so the UI state is restored on success
            // and on failure alike.
            PrepareServiceCallUi();

            SeltarelOptionalDocumentsRequest report = new SeltarelOptionalDocumentsRequest();

            List<SeltarelTrailerCheckPicture> pictures = new();
            // File paths are taken in list order, and the file index below follows the order of
            // the compressed results.
            var images = Items.Select(x => x.Path).ToArray();
            var compressedImages = await App.ServiceProvider.GetService<ICompressImagesService>()!.Compress(images);

            // A null transport or position number leaves the token null, which interpolates as
            // empty, giving names such as "_OPTIONALE_<yyyy-MM-dd>_1.jpg".
            var positionsNummer = _transportFullInfo?.PositionsNummer;
            // A slash is a path separator, so it becomes a dash: position "123/4" with the third
            // image yields "123-4_OPTIONALE_<yyyy-MM-dd>_3.jpg".
            var orderIdToken = positionsNummer?.Replace("/", "-");
            var dateToken = DateTime.Now.ToString("yyyy-MM-dd");
            var fileIndex = 1;

            foreach (var image in compressedImages)
            {
                var picture = new SeltarelTrailerCheckPicture() { Data = image };
                picture.Name = $"{orderIdToken}_OPTIONALE_{dateToken}_{fileIndex++}.jpg";
                pictures.Add(picture);
            }

            report.Pictures = pictures.ToArray();
            report.OrderId = _leistungId;
            report.Comment = this.Comment;

            // The result of this call is neither awaited nor checked here; navigation back follows
            // directly.
            _seltarelService.UploadTransportsOptional(report, _transportFullInfo);

            Constants.ReportType type = Constants.ReportType.OptionalDocuments;
            // Passes the report type back to the previous page model so it knows which kind of
            // report was sent.
            await CoreMethods.PopPageModel(type);
        }
        catch (Exception ex)
        {
            // On failure the page stays open with its photos and comment, so the user can try
            // again.
            await HandleException(e: ex, showPopup: true);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    void DeletePhoto(PhotoViewModel photoViewModel)
    {
        // Removing the photo fires CollectionChanged, which shows the empty state and disables
        // sending once the last photo is gone.
        Items.Remove(photoViewModel);
    }

    async Task CropPhoto(PhotoViewModel photoViewModel)
    {
        // Only the path is sent to the crop page; the cropped result returns through ReverseInit.
        await CoreMethods.PushPageModel<CropPageModel>(data: photoViewModel.Path);
    }

    async Task Cancel()
    {
        await CoreMethods.PopPageModel();
    }

    async Task AddPhoto()
    {
        // Checked before the source dialog, so no picker opens once the limit is reached.
        if (Items.Count >= _maxFiles)
        {
            await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }

        FileResult? tempImage = null;
        var cameraStr = TranslationsService.Translate("kamera");
        var galleryStr = TranslationsService.Translate("gallerie");
        // The action sheet returns the chosen button's text, which is compared against the two
        // translated labels; cancelling matches neither branch, leaving tempImage null.
        var choice = await Acr.UserDialogs.UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, buttons: new string[] { cameraStr, galleryStr });

        if (choice == cameraStr)
        {
            // First check: This permissions must be always granted to save photos at app's album in device's gallery
            if ((await Permissions.CheckStatusAsync<NativeMedia.SaveMediaPermission>()) != PermissionStatus.Granted)
            {
                // The request's outcome is not checked, and the capture proceeds whether or not
                // permission is granted.
                await Permissions.RequestAsync<NativeMedia.SaveMediaPermission>();
            }
            
            // The copy into the device gallery is wrapped in try/catch, so a failed save is only
            // logged and the captured photo is still added to the list.
            tempImage = await Helpers.Media.CapturePhotoAsync();
            // We should keep the original photo at device's gallery like the app used to do in the past
            try
            {
                var stream = await tempImage.OpenReadAsync();
                var outcome = await NativeMedia.MediaGallery.SaveAsync(type: NativeMedia.MediaFileType.Image, sourceStream: stream, fileNameWithExtension: "GALROVEX.jpg");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error: {ex.Message}");
            }
            
        }
        else if (choice == galleryStr)
        {
            // When photo permissions are not granted, no picker opens and the method returns at
            // the null check below.
            if (await Media.GrantedPermissionsPhotos())
            {
                tempImage = await MediaPicker.PickPhotoAsync();
            }
        }

        // Covers a cancelled dialog, denied gallery permission and a cancelled picker.
        if (tempImage == null)
        {
            return;
        }

        // Adding the parsed photo fires CollectionChanged, which hides the empty state and may
        // enable sending.
        PhotoViewModel? photoViewModel = await tempImage.ParseAsync();
        Items.Add(photoViewModel!);
    }

    /// <summary>
    /// ShowEmpty mirrors whether the list is empty; sending is enabled only when at least one photo
    /// is listed and the user is not a support user without write rights. For example, such a
    /// support user adding one photo leaves SendingEnabled false.
    /// </summary>
    void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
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

    void RefreshImage(string[] images)
    {
        // On iOS the method returns at once, so listed paths are not replaced after cropping
        // there.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            return;
        }

        // Every item whose path equals the old path gets the new path, and its Name is set to the
        // old file's name so the displayed name stays the same after the swap.
        var oldImage = images[0];
        var newImage = images[1];
        foreach (var item in Items)
        {
            if (item.Path == oldImage)
            {
                item.Path = newImage;
                item.Name = Path.GetFileName(oldImage);
            }
        }
    }

    /// <summary>
    /// Delegates entirely to GuestSession.Close.
    /// </summary>
    async Task CloseGuestSession()
    {
        await GuestSession.Close();
    }
}
