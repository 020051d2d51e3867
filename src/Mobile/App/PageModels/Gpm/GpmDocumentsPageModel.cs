/*
 * Shows the user's identity documents as a list of cells and lets them open the add flow or an
 * info popup. On the page's first appearance it fetches documents from the service. InitializeList
 * then merges uploads still queued in settings as pending placeholders, builds one cell per
 * document plus a trailing add button, and disables that button once all four known types are
 * present. A failed fetch rebuilds the list without the queue, disables adding and sets
 * IsServiceError, which also makes Add return early. The fetch, the list builder and the add page
 * all share the _documents list; the add page receives that same list.
 */
using System.Collections.ObjectModel;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.ViewModels.Cells;
using GalroVex.Shared.Models.Gpm;
using Newtonsoft.Json;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmDocumentsPageModel : BasePageModel
{
    /// <summary>
    /// Starts empty rather than null, so the error path can build a list before any fetch has
    /// succeeded.
    /// </summary>
    private List<Document> _documentList = new();

    private List<Document> _documents
    {
        get => _documentList;
        set
        {
            if (Equals(_documentList, value))
            {
                return;
            }

            _documentList = value;
            RaisePropertyChanged(nameof(_documents));
        }
    }

    private readonly IGpmService _gpmService;
    
    private StackLayout _content;

    public StackLayout Content
    {
        get => _content;
        set
        {
            if (Equals(_content, value))
            {
                return;
            }

            _content = value;
            RaisePropertyChanged(nameof(Content));
        }
    }

    private string _notificationText;

    public string NotificationText
    {
        get => _notificationText;
        set
        {
            if (string.Equals(_notificationText, value, StringComparison.Ordinal))
            {
                return;
            }

            _notificationText = value;
            RaisePropertyChanged(nameof(NotificationText));
        }
    }

    private bool _isVisibleNotification;

    public bool IsVisibleNotification
    {
        get => _isVisibleNotification;
        set
        {
            if (_isVisibleNotification == value)
            {
                return;
            }

            _isVisibleNotification = value;
            RaisePropertyChanged(nameof(IsVisibleNotification));
        }
    }

    private bool _isServiceError;

    public bool IsServiceError
    {
        get => _isServiceError;
        set
        {
            if (_isServiceError == value)
            {
                return;
            }

            _isServiceError = value;
            RaisePropertyChanged(nameof(IsServiceError));
        }
    }

    private ObservableCollection<ICellViewModel> _listItems;

    public ObservableCollection<ICellViewModel> ListItems
    {
        get => _listItems;
        set
        {
            if (Equals(_listItems, value))
            {
                return;
            }

            _listItems = value;
            RaisePropertyChanged(nameof(ListItems));
        }
    }

    private NavigationButtonCellViewModel _addButton;

    public NavigationButtonCellViewModel AddButton
    {
        get => _addButton;
        set
        {
            if (Equals(_addButton, value))
            {
                return;
            }

            _addButton = value;
            RaisePropertyChanged(nameof(AddButton));
        }
    }

    /// <summary>
    /// Cleared only after the first load completes, so later returns to the page keep the list as
    /// it is instead of fetching again.
    /// </summary>
    private bool _firstLoad = true;

    private bool _isFirstLoad
    {
        get => _firstLoad;
        set
        {
            if (_firstLoad == value)
            {
                return;
            }

            _firstLoad = value;
            RaisePropertyChanged(nameof(_isFirstLoad));
        }
    }

    /// <summary>
    /// Given a 50-unit top margin by InitializeList when there are no documents.
    /// </summary>
    private Thickness _listMargin = new(0, 0, 0, 0);

    public Thickness ListMargin
    {
        get => _listMargin;
        set
        {
            if (_listMargin == value)
            {
                return;
            }

            _listMargin = value;
            RaisePropertyChanged(nameof(ListMargin));
        }
    }

    public GpmDocumentsPageModel(IGpmService gpmService)
    {
        _gpmService = gpmService;
    }

    protected override void PostInitializeTranslations()
    {
        Title = TranslationsService.Translate("ausweisdokumente");
        NotificationText = TranslationsService.Translate("fuer_aktualisierung_ihren_persoenlichen_ansprechpartner") ?? "";
    }

    protected override async Task OnViewAppeared()
    {
        Content.IsVisible = true;    // Show ContentPage only after initializing PageModel, because of fade in while list is visibile while changing pages.

        if (_isFirstLoad)
        {
            await LoadIdDocuments();
            _isFirstLoad = false;
        }
    }

    /// <summary>
    /// Public so that a reload can be started from outside as well as on first appearance.
    /// PrepareServiceCallUi and FinishServiceCallUi bracket the whole call, including the list
    /// build, and the finally block runs on success and on failure.
    /// </summary>
    public async Task LoadIdDocuments()
    {
        try
        {
            PrepareServiceCallUi();

            var response = await _gpmService.GetGpmUserDocuments();
            // A missing response and a missing Documents list both end up as an empty list below,
            // so InitializeList never iterates null.
            _documents = response?.Documents;
            IsServiceError = false;

            if (_documents == null)
            {
                _documents = new List<Document>();
            }

            await InitializeList();
        }
        catch (Exception ex)
        {
            // Here _documents still holds what it had before the fetch (an empty list on the first
            // load), and the queue is skipped. AddButton is only touched after InitializeList has
            // created it.
            await InitializeList(true);
            AddButton.IsEnabled = false;
            IsServiceError = true;
            await HandleException(ex, true);
        }
        finally
        {
            FinishServiceCallUi();
        }
    }

    /// <summary>
    /// Builds the cells from _documents. When fromErrorHandler is false it first prepends uploads
    /// still queued in settings, which changes _documents itself, so those placeholders also travel
    /// to the add page.
    /// </summary>
    private async Task InitializeList(bool fromErrorHandler = false)
    {
        bool existDID_Karte_Samsung = false;
        bool existFuehrerschein     = false;
        bool existPersonalausweis   = false;
        bool existReisepass         = false;

        if (!fromErrorHandler)
        {
            var storedDocuments = await SettingsRepository.GetIdDocumentsForUpload();

            // Each stored entry holds a serialized GpmUserDocumentsPostRequest; only the new
            // document's type is kept, and the placeholder is marked pending. Inserting at index 0
            // reverses queue order: queued [A, B] ahead of fetched [C] gives [B, A, C].
            foreach (var document in storedDocuments)
            {
                var request     = (GpmUserDocumentsPostRequest)JsonConvert.DeserializeObject(document.Request, typeof(GpmUserDocumentsPostRequest));
                var tempDoc     = new Document
                                  {
                                      Type              = request.NewDocument.Type,
                                      IsUploadPending   = true
                                  };
    
                _documents.Insert(0,tempDoc);
            }
        }

        // Each call builds a fresh collection, so the list is replaced rather than updated in
        // place. It is made after the queue read, so a refresh that runs meanwhile can't fill it too.
        ListItems = new ObservableCollection<ICellViewModel>();

        // The four type checks compare the type string with the enum member names, so the flags
        // count pending placeholders too. A type that matches none of them still gets a cell.
        foreach (var document in _documents)
        {
            string documentTypeText = null;

            if (document.Type == DocumentType.DID_Karte_Samsung.ToString())
            {
                documentTypeText = TranslationsService.Translate("samsung_did_karte");
                existDID_Karte_Samsung = true;
            }
            if (document.Type == DocumentType.Fuehrerschein.ToString())
            { 
                documentTypeText = TranslationsService.Translate("pkw_fuehrerschein");
                existFuehrerschein = true;
            }
            if (document.Type == DocumentType.Personalausweis.ToString())
            {
                documentTypeText = TranslationsService.Translate("personalausweis");
                existPersonalausweis = true;
            }
            if (document.Type == DocumentType.Reisepass.ToString())
            {
                documentTypeText = TranslationsService.Translate("reisepass");
                existReisepass = true;
            }

            // Every cell starts with the description text color and a 1-unit bottom margin; only
            // fetched documents switch to the primary color below.
            var cellViewModel = new GpmDocumentsCellViewModel
            {
                IsUploadPending = document.IsUploadPending,
                Margin = new Thickness(0, 0, 0, 1),
                DocumentTypeColor = Colors.GuidedTourDescriptionText
            };

            if (!document.IsUploadPending)
            {                
                // A document type that matches none of the four checks above leaves the type text
                // empty.
                cellViewModel.DocumentType = documentTypeText?.ToUpper();
                cellViewModel.DocumentNumber = document.DocumentNbr;
                cellViewModel.IsVisibleDocumentNumber = !String.IsNullOrEmpty(document.DocumentNbr);
                // The prefix is built even when the date is null; the visibility flag is what
                // hides the row when the date string is empty.
                cellViewModel.IssuedOn = TranslationsService.Translate("ausgestellt_am") + " " + document.IssuedOnDate;
                cellViewModel.IsVisibleIssuedOn = !String.IsNullOrEmpty(document.IssuedOnDate);
                cellViewModel.ValidUntil = TranslationsService.Translate("gueltig_bis") + " " + document.ExpiryDate;
                cellViewModel.IsVisibleValidUntil = !String.IsNullOrEmpty(document.ExpiryDate);
                cellViewModel.DocumentTypeColor = Colors.TextPrimary;
                cellViewModel.Icon = "user_passport_blue";
            }
            else
            {
                // Pending cells show the uebermittlung_laeuft translation in place of the number,
                // always visible, and carry no dates.
                cellViewModel.DocumentType = documentTypeText?.ToUpper();
                cellViewModel.DocumentNumber = TranslationsService.Translate("uebermittlung_laeuft");
                cellViewModel.IsVisibleDocumentNumber = true;

                cellViewModel.Icon = "user_passport_grey";
            }

            ListItems.Add(cellViewModel);
        }

        // A new add button is created on every build, so a button disabled by an earlier run or by
        // the error path starts enabled again here.
        AddButton = new NavigationButtonCellViewModel
        {
            Icon       = "btn_add",
            Title      = TranslationsService.Translate("hinzufuegen"),
            ItemCommand = AddCommand
        };

        // With no documents, the notification text is hidden and the list gets a 50-unit top
        // margin; both branches give the button the same margins.
        if (_documents.Count == 0)
        {
            IsVisibleNotification = false;
            ListMargin = new Thickness(0, 50, 0, 0);
            AddButton.Margin = new Thickness(0, 10, 0, 10);
        }
        else
        {
            IsVisibleNotification = true;
            AddButton.Margin = new Thickness(0, 10, 0, 10);
        }

        // Example: a passport, identity card and driving licence alone leave the button enabled.
        // Once the fourth type is also present, even as a pending upload, the button is disabled
        // and its command is removed, so taps do nothing.
        if (existDID_Karte_Samsung && existFuehrerschein && existPersonalausweis && existReisepass)
        {
            AddButton.IsEnabled = false;
            AddButton.ItemCommand = null;
        }

        // Appended last so the button always follows the document cells.
        ListItems.Add(AddButton);
    }

    private Command _infoCommand;

    public Command InfoCommand
    {
        get
        {
            // Created on first access and cached, so bindings always see the same command
            // instance.
            return _infoCommand ?? (_infoCommand = new Command(ShowInfo));
        }
    }

    /// <summary>
    /// The three translated parts are joined with no separator, so any spacing has to come from the
    /// translations themselves.
    /// </summary>
    private async void ShowInfo()
    {
        string content = TranslationsService.Translate("vielzahl_transporten_muessen_fahrer_be") +
                         TranslationsService.Translate("deshalb_bereits_moeglichkeit_ausweisdokumente_anzugeben");
        content = content + TranslationsService.Translate("folgende_dokumente_system_akzeptiert");

        await CoreMethods.PushPageModel<GpmDocumentsInfoPopUpPageModel>(new GpmDocumentsConfigurePopup
                                                           {
                                                               Title            = TranslationsService.Translate("ausweisdokumente"),
                                                               Content          = content,
                                                               OkText           = TranslationsService.Translate("ok"),
                                                               Passport         = TranslationsService.Translate("reisepass"),
                                                               IdentityCard     = TranslationsService.Translate("personalausweis"),
                                                               DrivingLicense   = TranslationsService.Translate("pkw_fuehrerschein"),
                                                               SamsungDidKarte  = TranslationsService.Translate("samsung_did_karte")
                                                           });
    }

    private Command _addCommand;

    public Command AddCommand
    {
        get
        {
            // Cached on first access in the same way as InfoCommand.
            return _addCommand ?? (_addCommand = new Command(Add));
        }
    }

    private async void Add()
    {
        // Blocks adding after a failed fetch, until a later fetch succeeds and clears the flag.
        if (IsServiceError)
        {
            return;
        }

        PrepareServiceCallUi();

        // Passes the same _documents list, pending placeholders included. The busy state lasts
        // until the push completes and the event has been logged.
        await CoreMethods.PushPageModel<GpmDocumentsAdd1PageModel>(_documents);

        App.Firebase.LogEvent("WGS_open_new_id");

        FinishServiceCallUi();
    }
}
