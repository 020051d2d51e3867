/*
 * Shows the first of two steps for adding an identity document. It starts from the documents
 * already stored and lists only the supported kinds not yet present. Tapping one opens the second
 * step for that kind and logs the choice to analytics. Init receives the stored documents and
 * builds the list, the translations fill the title and a step notice, and the content is revealed
 * once the view appears. A separate info command opens a pop-up describing the accepted document
 * kinds.
 */
using System.Collections.ObjectModel;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Gpm;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmDocumentsAdd1PageModel : BasePageModel
{
    private StackLayout _content;
    private string _notificationTitle;
    private string _notificationText;
    /// <summary>
    /// Starts as true, so the step notice shows unless something sets this to false.
    /// </summary>
    private bool _isVisibleNotification = true;
    private SeparatorVisibility _listSeparatorVisibility = SeparatorVisibility.Default;
    private ObservableCollection<ICellViewModel> _listItems;
    private Command _infoCommand;

    public StackLayout Content
    {
        get => _content;
        set
        {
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
    public SeparatorVisibility ListSeparatorVisibility
    {
        get => _listSeparatorVisibility;
        set
        {
            if (_listSeparatorVisibility == value)
                return;
            _listSeparatorVisibility = value;
            RaisePropertyChanged(nameof(ListSeparatorVisibility));
        }
    }
    public ObservableCollection<ICellViewModel> ListItems
    {
        get => _listItems;
        set
        {
            if (Equals(_listItems, value))
                return;
            _listItems = value;
            RaisePropertyChanged(nameof(ListItems));
        }
    }

    public override void Init(object initData)
    {
        base.Init(initData);

        // Without data, no list is built and ListItems stays null.
        if (initData != null)
        {
            // Expects the stored documents as a List<Document>.
            var documents = initData as List<Document>;
            InitializeList(documents);
        }
    }

    protected override void PostInitializeTranslations()
    {
        // The fixed "(1/2)" and "2" mark this page as step one of a two-step flow. Every cell on
        // this page leads on to GpmDocumentsAdd2PageModel.
        Title = $"{TranslationsService.Translate("hinzufuegen")} (1/2)";
        NotificationTitle = $"{TranslationsService.Translate("schritt_1")} {TranslationsService.Translate("von")} 2:";
        NotificationText = TranslationsService.Translate("bitte_waehlen_art_dokuments") +
                           " " + TranslationsService.Translate("sie_werden_automatisch_weitergefuehrt");
    }

    protected override async Task OnViewAppeared()
    {
        // Content must already be set when the view appears, or this line throws. The content
        // becomes visible only after the view has appeared.
        Content.IsVisible = true;
        await Task.CompletedTask;
    }

    /// <summary>
    /// Assigns a new collection each time, so a second call replaces the earlier cells instead of
    /// adding to them.
    /// </summary>
    private void InitializeList(List<Document> documents)
    {
        ListItems = new ObservableCollection<ICellViewModel>();

        var isDidCardAlreadyAdded = false;
        var isDriverLicenseAlreadyAdded = false;
        var isPersonalIdAlreadyAdded = false;
        var isPassportAlreadyAdded = false;

        // Compares each document's Type string exactly with the enum member's name. Types other
        // than the four listed are ignored, and duplicates only set the same flag again.
        foreach (Document document in documents)
        {
            if (document.Type == DocumentType.DID_Karte_Samsung.ToString())
            {
                isDidCardAlreadyAdded = true;
            }
            else if (document.Type == DocumentType.Fuehrerschein.ToString())
            {
                isDriverLicenseAlreadyAdded = true;
            }
            else if (document.Type == DocumentType.Personalausweis.ToString())
            {
                isPersonalIdAlreadyAdded = true;
            }
            else if (document.Type == DocumentType.Reisepass.ToString())
            {
                isPassportAlreadyAdded = true;
            }
        }
        // Cells are added in a fixed order: DID card, driver's licence, identity card, passport.
        // For example, stored Fuehrerschein and Reisepass documents leave only the DID card and
        // identity card cells, in that order.
        if (!isDidCardAlreadyAdded)
        {
            ListItems.Add(new NavigationGpmDocsCellViewModel
            {
                Title = TranslationsService.Translate("samsung_did_karte"),
                ItemCommand = new Command(async () => await NavigateToDIDKarteSamsung()),
                IsPrimaryIconVisible = false
            });
        }
        if (!isDriverLicenseAlreadyAdded)
        {
            ListItems.Add(new NavigationGpmDocsCellViewModel
            {
                Title = TranslationsService.Translate("pkw_fuehrerschein"),
                ItemCommand = new Command(async () => await NavigateToFuehrerschein()),
                IsPrimaryIconVisible = false
            });
        }

        if (!isPersonalIdAlreadyAdded)
        {
            ListItems.Add(new NavigationGpmDocsCellViewModel
            {
                Title = TranslationsService.Translate("personalausweis"),
                ItemCommand = new Command(async () => await NavigateToPersonalausweis()),
                IsPrimaryIconVisible = false
            });
        }

        if (!isPassportAlreadyAdded)
        {
            ListItems.Add(new NavigationGpmDocsCellViewModel
            {
                Title = TranslationsService.Translate("reisepass"),
                ItemCommand = new Command(async() => await NavigateToReisepass()),
                IsPrimaryIconVisible = false
            });
        }

        // Marks only the final cell as last in sequence. With two cells, index 1 equals Count - 1.
        // The flags are set after all the adds because Count grows with each one. When the list is
        // empty, nothing is marked.
        foreach (var listItem in ListItems)
        {
            listItem.IsLastInSequence = ListItems.IndexOf(listItem) == ListItems.Count - 1;
        }
    }

    private async Task NavigateToDIDKarteSamsung()
    {
        // The chosen DocumentType is passed to the next page as its init data.
        await CoreMethods.PushPageModel<GpmDocumentsAdd2PageModel>(DocumentType.DID_Karte_Samsung);
        
        // The event is logged only after the awaited push completes. Each document kind sends its
        // own id-type value.
        App.Firebase.LogEvent("WGS_chose_idtype", new Parameter("WGS_id_type", "samsung_did"));
    }

    private async Task NavigateToFuehrerschein()
    {
        await CoreMethods.PushPageModel<GpmDocumentsAdd2PageModel>(DocumentType.Fuehrerschein);
        
        App.Firebase.LogEvent("WGS_chose_idtype", new Parameter("WGS_id_type", "driver_license"));
    }

    private async Task NavigateToPersonalausweis()
    {
        await CoreMethods.PushPageModel<GpmDocumentsAdd2PageModel>(DocumentType.Personalausweis);
        
        App.Firebase.LogEvent("WGS_chose_idtype", new Parameter("WGS_id_type", "personal_id"));
    }

    private async Task NavigateToReisepass()
    {
        await CoreMethods.PushPageModel<GpmDocumentsAdd2PageModel>(DocumentType.Reisepass);
        
        App.Firebase.LogEvent("WGS_chose_idtype", new Parameter("WGS_id_type", "passport"));
    }

    /// <summary>
    /// Created on first access and reused on every access after that.
    /// </summary>
    public Command InfoCommand => _infoCommand ?? (_infoCommand = new Command(ShowInfo));

    private async void ShowInfo()
    {
        // The three translated parts are joined with no separator, so any spacing between them
        // must come from the translations themselves.
        var content = TranslationsService.Translate("vielzahl_transporten_muessen_fahrer_be") +
                      TranslationsService.Translate("deshalb_bereits_moeglichkeit_ausweisdokumente_anzugeben") +
                      TranslationsService.Translate("folgende_dokumente_system_akzeptiert");

        // The pop-up receives the translated names of all four document kinds, whichever of them
        // are already stored.
        await CoreMethods.PushPageModel<GpmDocumentsInfoPopUpPageModel>(new GpmDocumentsConfigurePopup
            {
                Title = TranslationsService.Translate("ausweisdokumente"),
                Content = content,
                OkText = TranslationsService.Translate("ok"),
                Passport = TranslationsService.Translate("reisepass"),
                IdentityCard = TranslationsService.Translate("personalausweis"),
                DrivingLicense = TranslationsService.Translate("pkw_fuehrerschein"),
                SamsungDidKarte = TranslationsService.Translate("samsung_did_karte")
            }, true
        );
    }
}
