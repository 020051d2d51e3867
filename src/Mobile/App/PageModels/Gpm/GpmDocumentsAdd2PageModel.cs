/*
 * Holds the state of the second step of adding an identity document and turns it into one upload.
 * The document type comes from step 1 through Init, and the two dates come from bounded date
 * prompts. The photo comes from camera or gallery through AddPhoto and SetPhoto, which replace the
 * add tile with a photo tile; ReverseInit takes a cropped copy back from the crop page. Send
 * checks number, dates and photo, marks missing fields red, compresses the photo, builds the
 * request, pops this page and step 1, and then posts the document.
 */
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Loads;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Shared.Models.Gpm;
using Microsoft.Maui.Graphics;
using static GalroVex.Mobile.App.Helpers.Constants;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.PageModels.Gpm;

/// <summary>
/// Second of two steps for adding an identity document: number, issue and expiry dates and a photo
/// of the document. Saving queues the upload and returns to the document list.
/// </summary>
public class GpmDocumentsAdd2PageModel : BasePageModel
{
    /// <summary>
    /// Receives the finished request in Send; _languageService formats picked dates for display.
    /// </summary>
    private readonly IGpmService _gpmService;
    private readonly ILanguageService _languageService;

    /// <summary>
    /// Stays at the enum's default until Init receives a DocumentType; it names both the request's
    /// file and its type.
    /// </summary>
    private DocumentType _documentType;
    /// <summary>
    /// Null until a date is picked; Send and PostInitializeTranslations treat null as not chosen.
    /// </summary>
    private DateTime? _issuedOnDate;
    private DateTime? _validUntilDate;
    /// <summary>
    /// Path of the current photo; the photo tile pushes it to the crop page, and ReverseInit only
    /// accepts crop results for it.
    /// </summary>
    private string _photoPath;
    /// <summary>
    /// Camera tile that runs AddPhoto; it is the only item until SetPhoto clears the list.
    /// </summary>
    private readonly DynamicTakePhotoViewModel _addPhotoItem;

    private VerticalStackLayout _content;
    private string _notificationTitle;
    private string _notificationText;
    private bool _isVisibleNotification = true;
    private string _documentNumber;
    private string _documentNumberLabelText;
    private Color _documentNumberLabelTextColor = Colors.TextPrimary;
    private string _issuedOnDateLabelText;
    private string _issuedOnDateText;
    /// <summary>
    /// Date texts show in the placeholder color until a date is chosen; Send turns them red while
    /// they are still missing.
    /// </summary>
    private Color _issuedOnDateTextColor = Colors.PlaceholderText;
    private string _validUntilDateLabelText;
    private string _validUntilDateText;
    private Color _validUntilDateTextColor = Colors.PlaceholderText;
    private string _documentUploadLabelText;
    /// <summary>
    /// Bound height of each photo tile, computed once in the constructor.
    /// </summary>
    private int _rowHeight;
    private ObservableCollection<DynamicTakePhotoViewModel> _items = new ObservableCollection<DynamicTakePhotoViewModel>();
    private object _lastTappedItem;
    /// <summary>
    /// False until SetPhoto, so Send returns early while no photo exists.
    /// </summary>
    private bool _isSendButtonEnabled;
    private string _sendButtonText;

    #region Properties

    public VerticalStackLayout Content
    {
        get => _content;
        set
        {
            // Each setter returns early on an equal value, so bindings get PropertyChanged only on
            // a real change.
            if (Equals(_content, value))
                return;
            _content = value;
            RaisePropertyChanged(nameof(Content));
        }
    }

    public string NotificationTitle
    {
        get => _notificationTitle;
        set
        {
            // Ordinal comparison: texts that differ only in case still count as a change.
            if (string.Equals(_notificationTitle, value, StringComparison.Ordinal))
                return;
            _notificationTitle = value;
            RaisePropertyChanged(nameof(NotificationTitle));
        }
    }

    public string NotificationText
    {
        get => _notificationText;
        set
        {
            if (string.Equals(_notificationText, value, StringComparison.Ordinal))
                return;
            _notificationText = value;
            RaisePropertyChanged(nameof(NotificationText));
        }
    }

    public bool IsVisibleNotification
    {
        get => _isVisibleNotification;
        set
        {
            if (_isVisibleNotification == value)
                return;
            _isVisibleNotification = value;
            RaisePropertyChanged(nameof(IsVisibleNotification));
        }
    }

    public string DocumentNumber
    {
        get => _documentNumber;
        set
        {
            if (string.Equals(_documentNumber, value, StringComparison.Ordinal))
                return;
            _documentNumber = value;
            RaisePropertyChanged(nameof(DocumentNumber));
        }
    }

    public string DocumentNumberLabelText
    {
        get => _documentNumberLabelText;
        set
        {
            if (string.Equals(_documentNumberLabelText, value, StringComparison.Ordinal))
                return;
            _documentNumberLabelText = value;
            RaisePropertyChanged(nameof(DocumentNumberLabelText));
        }
    }

    public Color DocumentNumberLabelTextColor
    {
        get => _documentNumberLabelTextColor;
        set
        {
            if (Equals(_documentNumberLabelTextColor, value))
                return;
            _documentNumberLabelTextColor = value;
            RaisePropertyChanged(nameof(DocumentNumberLabelTextColor));
        }
    }

    public string IssuedOnDateLabelText
    {
        get => _issuedOnDateLabelText;
        set
        {
            if (string.Equals(_issuedOnDateLabelText, value, StringComparison.Ordinal))
                return;
            _issuedOnDateLabelText = value;
            RaisePropertyChanged(nameof(IssuedOnDateLabelText));
        }
    }

    public string IssuedOnDateText
    {
        get => _issuedOnDateText;
        set
        {
            if (string.Equals(_issuedOnDateText, value, StringComparison.Ordinal))
                return;
            _issuedOnDateText = value;
            RaisePropertyChanged(nameof(IssuedOnDateText));
        }
    }

    public Color IssuedOnDateTextColor
    {
        get => _issuedOnDateTextColor;
        set
        {
            if (Equals(_issuedOnDateTextColor, value))
                return;
            _issuedOnDateTextColor = value;
            RaisePropertyChanged(nameof(IssuedOnDateTextColor));
        }
    }

    public string ValidUntilDateLabelText
    {
        get => _validUntilDateLabelText;
        set
        {
            if (string.Equals(_validUntilDateLabelText, value, StringComparison.Ordinal))
                return;
            _validUntilDateLabelText = value;
            RaisePropertyChanged(nameof(ValidUntilDateLabelText));
        }
    }

    public string ValidUntilDateText
    {
        get => _validUntilDateText;
        set
        {
            if (string.Equals(_validUntilDateText, value, StringComparison.Ordinal))
                return;
            _validUntilDateText = value;
            RaisePropertyChanged(nameof(ValidUntilDateText));
        }
    }

    public Color ValidUntilDateTextColor
    {
        get => _validUntilDateTextColor;
        set
        {
            if (Equals(_validUntilDateTextColor, value))
                return;
            _validUntilDateTextColor = value;
            RaisePropertyChanged(nameof(ValidUntilDateTextColor));
        }
    }

    public string DocumentUploadLabelText
    {
        get => _documentUploadLabelText;
        set
        {
            if (string.Equals(_documentUploadLabelText, value, StringComparison.Ordinal))
                return;
            _documentUploadLabelText = value;
            RaisePropertyChanged(nameof(DocumentUploadLabelText));
        }
    }

    public int RowHeight
    {
        get => _rowHeight;
        set
        {
            if (_rowHeight == value)
                return;
            _rowHeight = value;
            RaisePropertyChanged(nameof(RowHeight));
        }
    }

    public ObservableCollection<DynamicTakePhotoViewModel> Items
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

    /// <summary>
    /// Set by the photo list on a tap; the tile's command runs and the value is cleared again, so
    /// tapping the same tile once more is seen as a change.
    /// </summary>
    public object LastTappedItem
    {
        get => _lastTappedItem;
        set
        {
            if (Equals(_lastTappedItem, value))
                return;
            _lastTappedItem = value;
            RaisePropertyChanged(nameof(LastTappedItem));

            if (value is DynamicTakePhotoViewModel item)
            {
                item.ItemCommand?.Execute(null);
                // The nested set stores null and raises PropertyChanged; null is not a tile, so
                // the recursion stops after one level.
                LastTappedItem = null;
            }
        }
    }

    public bool IsSendButtonEnabled
    {
        get => _isSendButtonEnabled;
        set
        {
            if (_isSendButtonEnabled == value)
                return;
            _isSendButtonEnabled = value;
            RaisePropertyChanged(nameof(IsSendButtonEnabled));
        }
    }

    public string SendButtonText
    {
        get => _sendButtonText;
        set
        {
            if (string.Equals(_sendButtonText, value, StringComparison.Ordinal))
                return;
            _sendButtonText = value;
            RaisePropertyChanged(nameof(SendButtonText));
        }
    }

    #endregion

    /// <summary>
    /// On a screen 390 units wide, RowHeight becomes round((390 - 30) / 4) = 90.
    /// </summary>
    public GpmDocumentsAdd2PageModel(IGpmService gpmService, ILanguageService languageService)
    {
        _gpmService = gpmService;
        _languageService = languageService;

        // Four square tiles fill one row of the page (margins 2 x 10 and 2 x 5).
        RowHeight = (int)Math.Round((App.ScreenSize.Width - 30) / 4);

        _addPhotoItem = new DynamicTakePhotoViewModel
        {
            Icon = "frachtdokumentupload_camera",
            ItemCommand = new Command(async () => await AddPhoto())
        };
        Items.Add(_addPhotoItem);
    }

    /// <summary>
    /// The init data is the DocumentType chosen in step 1.
    /// </summary>
    public override void Init(object initData)
    {
        base.Init(initData);

        // Any other init data leaves _documentType unchanged.
        if (initData is DocumentType documentType)
            _documentType = documentType;
    }

    protected override void PostInitializeTranslations()
    {
        // Appends " (2/2)" to the translated title, and builds the step text from two translated
        // words around the number 2.
        Title = $"{TranslationsService.Translate("hinzufuegen")} (2/2)";
        NotificationTitle = $"{TranslationsService.Translate("schritt_2")} {TranslationsService.Translate("von")} 2:";
        NotificationText = TranslationsService.Translate("bitte_folgende_dokumentdetails_tippen_speichern");
        DocumentNumberLabelText = TranslationsService.Translate("ausweisnummer");
        IssuedOnDateLabelText = TranslationsService.Translate("ausgestellt_am");
        ValidUntilDateLabelText = TranslationsService.Translate("gueltig_bis");
        DocumentUploadLabelText = TranslationsService.Translate("dokumentupload_34353");
        SendButtonText = TranslationsService.Translate("speichern");

        // Placeholder texts are set only while no date is chosen, so running this again does not
        // overwrite a picked date.
        if (_issuedOnDate == null)
            IssuedOnDateText = TranslationsService.Translate("datum_waehlen");
        if (_validUntilDate == null)
            ValidUntilDateText = TranslationsService.Translate("datum_waehlen");
    }

    /// <summary>
    /// Content is assigned by the page before it appears; the form stays hidden until then.
    /// </summary>
    protected override async Task OnViewAppeared()
    {
        Content.IsVisible = true;
        await Task.CompletedTask;
    }

    /// <summary>
    /// A crop result comes back as { old path, new path }.
    /// </summary>
    public override void ReverseInit(object returnedData)
    {
        base.ReverseInit(returnedData);

        // Example: with _photoPath "a.jpg", the result { "a.jpg", "a_crop.jpg" } makes the cropped
        // file the photo; a result for any other old path, or of another shape, is ignored.
        if (returnedData is string[] images && images.Length == 2 && images[0] == _photoPath)
            SetPhoto(images[1]);
    }

    private Command _issuedOnCommand;
    /// <summary>
    /// Created once on first use and then reused for every binding.
    /// </summary>
    public Command IssuedOnCommand => _issuedOnCommand ??= new Command(async () =>
    {
        // A document cannot be issued in the future.
        var date = await SelectDate(DateTime.MinValue, DateTime.Today);
        // Cancelling leaves the earlier date, text and color in place.
        if (date == null)
            return;

        _issuedOnDate = date;
        // The stored date is shown through the language service, and the text switches from
        // placeholder to primary color.
        IssuedOnDateText = await _languageService.ConvertDateToString(date);
        IssuedOnDateTextColor = Colors.TextPrimary;
    });

    private Command _validUntilCommand;
    public Command ValidUntilCommand => _validUntilCommand ??= new Command(async () =>
    {
        // An expired document cannot be added.
        var date = await SelectDate(DateTime.Today, DateTime.MaxValue);
        // As with the issue date, a cancelled prompt keeps the earlier choice.
        if (date == null)
            return;

        _validUntilDate = date;
        ValidUntilDateText = await _languageService.ConvertDateToString(date);
        ValidUntilDateTextColor = Colors.TextPrimary;
    });

    private async Task<DateTime?> SelectDate(DateTime minimumDate, DateTime maximumDate)
    {
        // Both bounds go to the prompt, so the picker itself keeps dates inside the range each
        // command passes.
        DatePromptResult result = await UserDialogs.Instance.DatePromptAsync(new DatePromptConfig
        {
            Title = TranslationsService.Translate("datum_waehlen"),
            MinimumDate = minimumDate,
            MaximumDate = maximumDate,
            CancelText = TranslationsService.Translate("abbrechen"),
            OkText = TranslationsService.Translate("ok"),
            iOSPickerStyle = iOSPickerStyle.Compact
        });

        // .Date drops the time of day, so stored dates are at midnight; a cancelled prompt yields
        // null.
        return result.Ok ? result.SelectedDate.Date : null;
    }

    /// <summary>
    /// One photo per document: camera or gallery, after which the tile shows the photo and opens the
    /// crop page when tapped.
    /// </summary>
    private async Task AddPhoto()
    {
        string cameraStr = TranslationsService.Translate("kamera");
        string galleryStr = TranslationsService.Translate("gallerie");

        // The sheet returns the text of the pressed button, so the answer is matched against the
        // same translated strings; cancel or any other answer leaves path null and nothing
        // changes.
        string answer = await UserDialogs.Instance.ActionSheetAsync(TranslationsService.Translate("bildquelle_auswaehlen"), TranslationsService.Translate("abbrechen"), null, null, cameraStr, galleryStr);

        string path = null;
        if (answer == cameraStr)
            path = await Media.GetPhoto(PhotoAction.Camera);
        else if (answer == galleryStr)
            path = await Media.GetPhoto(PhotoAction.Gallery);

        // Only a non-null path replaces the current photo.
        if (path != null)
            SetPhoto(path);
    }

    private void SetPhoto(string path)
    {
        _photoPath = path;
        // Clearing removes the camera tile or the previous photo, so the list holds at most one
        // photo.
        Items.Clear();
        // The tile's command reads _photoPath at tap time, so after a crop it pushes the cropped
        // file rather than the first one.
        Items.Add(new DynamicTakePhotoViewModel
        {
            Icon = path,
            IsEditVisible = true,
            ItemCommand = new Command(async () => await CoreMethods.PushPageModel<CropPageModel>(_photoPath))
        });
        // Having a photo is what enables Send; number and dates are checked there.
        IsSendButtonEnabled = true;
    }

    private Command _sendButtonCommand;
    public Command SendButtonCommand => _sendButtonCommand ??= new Command(async () => await Send());

    private async Task Send()
    {
        // The tap is taken by the stack around the button, so a missing photo is checked here.
        if (!IsSendButtonEnabled)
            return;

        // Whitespace alone counts as no number.
        var isNumberMissing = string.IsNullOrWhiteSpace(DocumentNumber);
        // All three fields are recolored on every attempt, so a field fixed since the last try
        // turns back to primary.
        DocumentNumberLabelTextColor = isNumberMissing ? Colors.ErrorStrong : Colors.TextPrimary;
        IssuedOnDateTextColor = _issuedOnDate == null ? Colors.ErrorStrong : Colors.TextPrimary;
        ValidUntilDateTextColor = _validUntilDate == null ? Colors.ErrorStrong : Colors.TextPrimary;

        if (isNumberMissing || _issuedOnDate == null || _validUntilDate == null)
        {
            // Errors stop here, before anything is compressed or navigated.
            ShowTopNotification(TopNotificationType.Error, null, TranslationsService.Translate(TranslationKeys.ErrorFillRedFields), true);
            return;
        }

        // Clears an error shown by an earlier attempt.
        HideTopNotification();

        try
        {
            // Paired with FinishServiceCallUi in finally, so the busy state ends even if
            // compression, navigation or the post throws.
            PrepareServiceCallUi();

            // One path goes in, so First below takes the compressed copy of the only photo.
            var images = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(new[] { _photoPath });

            // The file name is the type name, an underscore, today's local date as yyyy-MM-dd and
            // ".jpg". The two document dates use the invariant culture, so their digits and
            // calendar do not depend on device settings.
            var request = new GpmUserDocumentsPostRequest
            {
                DokumentName = $"{_documentType}_{DateTime.Now:yyyy-MM-dd}.jpg",
                DokumentFile = images.First(),
                NewDocument = new NewDocument
                {
                    Type = _documentType.ToString(),
                    DocumentNbr = DocumentNumber.Trim(),
                    IssuedOnDate = _issuedOnDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture),
                    ExpiryDate = _validUntilDate.Value.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)
                }
            };

            // The event is logged as soon as the request is built, before navigation and before
            // the post itself.
            App.Firebase.LogEvent(Analytics.EventWGSAddNewId);

            // Back past step 1 to the document list first, so that the list is on top when the
            // upload's refresh arrives: it shows the queued upload as pending, then as uploaded.
            await CoreMethods.PopPageModel();
            // PreviousPageModel is step 1, so this second pop leaves the document list on top.
            await PreviousPageModel.CoreMethods.PopPageModel();
            // The post runs after both pages are gone; if it throws, the catch below still gets
            // the exception.
            await _gpmService.PostGpmDocument(request);
        }
        catch (Exception e)
        {
            await HandleException(e);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }
}
