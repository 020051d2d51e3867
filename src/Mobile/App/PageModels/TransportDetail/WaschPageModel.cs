/*
 * Collects up to eight photos and an optional comment, then uploads them as one report for a
 * transport. Init takes the transport id and storyline response, works out whether a support user
 * lacks write rights, and loads every visible text through TranslationsService. AddPhoto brings
 * photos in from the camera or the gallery; CropPhoto pushes the crop page, whose result comes
 * back through ReverseInit. Every change to Items runs Items_CollectionChanged, which keeps
 * ShowEmpty and SendingEnabled in step with the list. Send compresses the photo files, names them
 * after the position number, uploads the report and pops the page with the report type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Seltarel;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using NativeMedia;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class WaschPageModel : BasePageModel
{
    /// <summary>
    /// AddPhoto checks this limit: once eight photos are listed, it shows an alert and never opens
    /// the source picker.
    /// </summary>
    private const int _maxFiles = 8;
    private readonly ISeltarelService _seltarelService;
    /// <summary>
    /// Set from initData in Init, and sent as the report's OrderId.
    /// </summary>
    private string _leistungId;
    /// <summary>
    /// Also set in Init; Send takes the position number for the picture file names from it.
    /// </summary>
    private LeistungStorylineResponse _transportFullInfo;

    /// <summary>
    /// The constructor attaches the collection-changed handler to this instance.
    /// </summary>
    private ObservableRangeCollection<PhotoViewModel> _items = new ObservableRangeCollection<PhotoViewModel>();
    public ObservableRangeCollection<PhotoViewModel> Items
    {
        get { return _items; }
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
    private readonly ISettingsRepository _settingsRepository;
    private bool _sendingEnabled;
    /// <summary>
    /// The setter also raises change notices for the button colour and icon properties, because
    /// they are computed from this flag.
    /// </summary>
    public bool SendingEnabled
    {
        get
        {
            return _sendingEnabled;
        }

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
    /// Set to true only for a support user without SUPPORTTOOL_LT_CN_WRITE. While it is set,
    /// SendingEnabled stays false even when photos are listed.
    /// </summary>
    private bool _supportUserWithoutWritePermissions;
    public bool SupportUserWithoutWritePermissions
    {
        get
        {
            return _supportUserWithoutWritePermissions;
        }

        set
        {
            if (_supportUserWithoutWritePermissions == value)
                return;

            _supportUserWithoutWritePermissions = value;
            RaisePropertyChanged(nameof(SupportUserWithoutWritePermissions));
        }
    }
    /// <summary>
    /// These read-only values have no backing field; SendingEnabled's setter refreshes them.
    /// </summary>
    public Color SendingButtonBackgroundColor => SendingEnabled ? Color.FromArgb("#00529e") : Color.FromArgb("#D5D5D5");
    public Color SendingButtonTextColor => SendingEnabled ? Color.FromArgb("#ffffff") : Color.FromArgb("#999999");
    public string SendingButtonIcon => SendingEnabled ? "frachtdokumentupload_send_white" : "frachtdokumentupload_send_gray";

    private Color _statusColorPrimary = Color.FromArgb("#59ABC3");
    public Color StatusColorPrimary
    {
        get { return _statusColorPrimary; }
        set
        {
            if (Equals(_statusColorPrimary, value))
            {
                return;
            }

            _statusColorPrimary = value;
            RaisePropertyChanged(nameof(StatusColorPrimary));
        }
    }

    private Color _statusColorBackground = Color.FromArgb("#EAF4F7");
    public Color StatusColorBackground
    {
        get { return _statusColorBackground; }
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


    private string _statusTitle;
    public string StatusTitle
    {
        get { return _statusTitle; }
        set
        {
            if (string.Equals(_statusTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _statusTitle = value;
            RaisePropertyChanged(nameof(StatusTitle));
        }
    }

    private string _statusText1;
    public string StatusText1
    {
        get { return _statusText1; }
        set
        {
            if (string.Equals(_statusText1, value, StringComparison.Ordinal))
            {
                return;
            }

            _statusText1 = value;
            RaisePropertyChanged(nameof(StatusText1));
        }
    }

    /// <summary>
    /// Starts as true to match the empty photo list at construction.
    /// </summary>
    private bool _showEmpty = true;
    public bool ShowEmpty
    {
        get { return _showEmpty; }
        set
        {
            if (_showEmpty == value)
                return;

            _showEmpty = value;
            RaisePropertyChanged(nameof(ShowEmpty));
        }
    }
    public WaschPageModel(ISeltarelService seltarelService, ISettingsRepository settingsRepository)
    {
        _seltarelService = seltarelService;
        _settingsRepository = settingsRepository;

        // Only delete runs synchronously; the other commands await navigation, dialogs or the
        // upload inside their lambdas.
        DeletePhotoCommand = new Command<PhotoViewModel>(p => DeletePhoto(p));
        CropPhotoCommand = new Command<PhotoViewModel>(async p => await CropPhoto(p));
        AddPhotoCommand = new Command(async () => await AddPhoto());
        CancelCommand = new Command(async () => await Cancel());
        SendCommand = new Command(async () => await Send());
        CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());

        // Subscribed here, so each add, remove or range replace updates the empty state and the
        // send button.
        Items.CollectionChanged += Items_CollectionChanged;
    }

    private string _cancelText;
    public string CancelText
    {
        get { return _cancelText; }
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
    public ICommand DeletePhotoCommand { get; }
    public ICommand CropPhotoCommand { get; }
    public ICommand CancelCommand { get; }
    public ICommand AddPhotoCommand { get; }
    public ICommand SendCommand { get; }

    private string _maxDocuments;
    public string MaxDocuments
    {
        get { return _maxDocuments; }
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

    private string _allowedFormats;
    public string AllowedFormats
    {
        get { return _allowedFormats; }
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

    private string _maxPerDocument;
    public string MaxPerDocument
    {
        get { return _maxPerDocument; }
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

    private string _maxTotal;
    public string MaxTotal
    {
        get { return _maxTotal; }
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

    private string _sendText;
    public string SendText
    {
        get { return _sendText; }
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

    private string _emptyText;
    public string EmptyText
    {
        get { return _emptyText; }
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

    private string _editorLabel;
    public string EditorLabel
    {
        get { return _editorLabel; }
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

    private string _editorPlaceholder;
    public string EditorPlaceholder
    {
        get { return _editorPlaceholder; }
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

    /// <summary>
    /// Bound to the comment editor and copied into the report as is; it stays null if nothing was
    /// typed.
    /// </summary>
    private string _comment;
    public string Comment
    {
        get
        { return _comment; }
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

    public override async void Init(object initData)
    {
        // User rights are fetched only for support users. For anyone else the read-only flag is
        // never set.
        if (await _settingsRepository.GetIsSupportUser())
            if (!UserRightsExtensions.HasPermissions((await _settingsRepository.GetUser()).Rights, UserRights.SUPPORTTOOL_LT_CN_WRITE))
                SupportUserWithoutWritePermissions = true;
        // This covers photos already listed when Init runs and uses the flag worked out just
        // above. Later changes are handled in Items_CollectionChanged.
        if (Items.Count > 0)
        {
            SendingEnabled = !SupportUserWithoutWritePermissions ? true : false;
        }

        base.Init(initData);
        // initData is expected as [transport id string, LeistungStorylineResponse].
        object[] data = initData as object[];
        _leistungId = (string)data[0];
        _transportFullInfo = (LeistungStorylineResponse)data[1];

        Title = TranslationsService.Translate("warenschaden_melden");
        SendText = TranslationsService.Translate("senden");
        CancelText = TranslationsService.Translate("abbrechen");


        MaxDocuments = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
        AllowedFormats = TranslationsService.Translate("erlaubte_dateiformate");
        MaxPerDocument = TranslationsService.Translate("max_groesse_pro_dokument");
        MaxTotal = TranslationsService.Translate("max_groesse_gesamt");
        EmptyText = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
        EditorLabel = TranslationsService.Translate("anmerkungen") + " (" + TranslationsService.Translate("optional") + ")";
        EditorPlaceholder = TranslationsService.Translate("nachricht");
        StatusTitle = TranslationsService.Translate("hinweis");
        StatusText1 = TranslationsService.Translate(TranslationKeys.WaschPhoto);
    }

    public override void ReverseInit(object returnedData)
    {
        base.ReverseInit(returnedData);
        // The crop page is expected to return [original path, edited path]. RefreshImage uses
        // both.
        var images = returnedData as string[];
        RefreshImage(images);
    }
    protected override Task OnViewAppeared()
    {
        // Replacing the items with a copy of themselves raises a collection notice, so the bound
        // list redraws, for example after a crop changed a Path. The copy is taken first so the
        // source list is not the collection being replaced.
        Items.ReplaceRange(new List<PhotoViewModel>(Items));
        return base.OnViewAppeared();
    }
    private async Task Send()
    {
        // Nothing happens unless sending is enabled, which needs at least one photo and write
        // permission.
        if (SendingEnabled)
        {
            try
            {
                // Paired with FinishServiceCallUi in the finally block, so the busy UI is undone
                // after both success and exceptions.
                PrepareServiceCallUi();
                LoadSecurityRequest report = new LoadSecurityRequest();
                List<SeltarelTrailerCheckPicture> pictures = new List<SeltarelTrailerCheckPicture>();
                var array = Items.Select(x => x.Path).ToArray();
                // Compressed results are used in Items order, and each one becomes one picture.
                List<string> compressedImages = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(array);

                string posNummer = _transportFullInfo?.PositionsNummer;
                // Slashes become hyphens so the position number can sit in a file name; "12/3"
                // becomes "12-3".
                string replacedPosNummer = posNummer.Replace("/", "-");
                string dateString = DateTime.Now.ToString("yyyy-MM-dd");

                // The counter starts at 1 and rises by one per picture. Three photos for position
                // "12/3" give "12-3_WASCH_<yyyy-MM-dd>_1.jpg" through "_3.jpg".
                int count = 1;
                foreach (var item in compressedImages)
                {
                    var p = new SeltarelTrailerCheckPicture { Data = item, Name = $"{replacedPosNummer}_WASCH_{dateString}_{count++}.jpg" };
                    pictures.Add(p);
                }

                report.Pictures = pictures.ToArray();
                report.OrderId = _leistungId;
                report.Comment = Comment;
                _seltarelService.UploadTransportsWasch(report, _transportFullInfo);

                // The report type is handed back to the previous page model when this page pops.
                Constants.ReportType type = Constants.ReportType.Wasch;
                await CoreMethods.PopPageModel(type, false, true);
            }
            catch (Exception ex)
            {
                await HandleException(ex);
            }
            finally
            {
                FinishServiceCallUi();
            }
        }
    }

    /// <summary>
    /// Removal runs the change handler. Removing the last photo shows the empty state and disables
    /// sending.
    /// </summary>
    private void DeletePhoto(PhotoViewModel photo)
    {
        Items.Remove(photo);
    }

    private async Task CropPhoto(PhotoViewModel photo)
    {
        // The crop page gets the photo's path, and its edited result returns through ReverseInit.
        await CoreMethods.PushPageModel<PageModels.Loads.CropPageModel>(photo.Path);
    }

    private async Task Cancel()
    {
        await CoreMethods.PopPageModel(false, true);
    }

    private async Task AddPhoto()
    {
        if (Items.Count >= _maxFiles)
        {
            await UserDialogs.Instance.AlertAsync(TranslationsService.Translate("maximale_dokumentenanzahl_ueberschritten"), TranslationsService.Translate("upload_neu"), TranslationsService.Translate("ok"));
            return;
        }
        FileResult tempImage = null;
        var cameraStr = TranslationsService.Translate("kamera");
        var galleryStr = TranslationsService.Translate("gallerie");
        // The sheet returns the text of the chosen button, so it is compared with the same
        // translated strings. Cancelling matches neither and leaves tempImage null.
        var action = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, cameraStr, galleryStr);
        if (action == cameraStr)

        {
            // Permission is asked for the gallery save further below. Capture goes ahead whatever
            // the answer.
            if (await Permissions.CheckStatusAsync<SaveMediaPermission>() != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            {
                await Permissions.RequestAsync<SaveMediaPermission>();
            }



            tempImage = await Helpers.Media.CapturePhotoAsync();
            // Saving a copy to the device gallery is best-effort. A failure is only logged, and
            // the captured photo is still added.
            try
            {

                var stream = await tempImage.OpenReadAsync();
                await MediaGallery.SaveAsync(MediaFileType.Image, stream, "GALROVEX.jpg");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Error: " + ex.Message);
            }
        }
        else if (action == galleryStr)
        {
            // The picker opens only when photo permission is granted; otherwise tempImage stays
            // null.
            if (await Helpers.Media.GrantedPermissionsPhotos())
                tempImage = await MediaPicker.Default.PickPhotoAsync();
        }

        // Null when no photo was obtained, for example after cancelling the sheet or being denied
        // gallery access.
        if (tempImage == null)
            return;

        // ParseAsync turns the file into a PhotoViewModel. Adding it runs the change handler,
        // which hides the empty state.
        var item = await tempImage.ParseAsync();
        Items.Add(item);

    }

    private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // With zero photos sending is always off. With one or more, it follows the permission
        // flag: a support user without write rights keeps it off.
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

    private void RefreshImage(string[] images)
    {
        // On iOS no path is swapped here.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
            return;
        string originalImage = images[0];
        string editedImage = images[1];
        // Each item whose path equals the original takes the edited path. Name is taken from the
        // original file, so the shown name stays the same after cropping.
        foreach (var item in Items)
        {
            if (item.Path == originalImage)
            {
                item.Path = editedImage;
                item.Name = System.IO.Path.GetFileName(originalImage);
            }
        }
    }

    private ICommand _closeGuestSessionCommand;
    public ICommand CloseGuestSessionCommand
    {
        get { return _closeGuestSessionCommand; }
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

    private async Task CloseGuestSession()
    {
        // Awaits the guest session close; this page model keeps no state of its own for it.
        await GuestSession.Close();
    }
}
