/*
 * Holds the page's bindable state and wires its commands. Each property setter returns early when
 * the new value equals the stored one; otherwise it stores the value and raises a change
 * notification, so bindings refresh only on real changes. The constructor creates one command per
 * action and points each at a method in the photo-action or guest-session parts. The collections
 * start as empty instances and may be swapped for the category's collections during Init.
 * TyresVisible also drives PrimaryVisible, which has no field of its own.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public partial class TrailercheckDamageCategoryPageModel : BasePageModel
{
    #region Constants

    /// <summary>
    /// Per-list photo limit. Each add method compares its own list's Count against this value, so
    /// with 2 the general list and each tyre list take at most two photos through this page.
    /// </summary>
    private const int _maxFiles = 2;
    
    #endregion

    #region Private Variables

    /// <summary>
    /// Non-null defaults let bindings and OnViewAppeared work before Init, and for categories whose
    /// setup leaves a list unassigned. The setup may replace Items or the tyre lists with the
    /// category's collections.
    /// </summary>
    private ObservableRangeCollection<PhotoViewModel> items    = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres1   = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres2   = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres3   = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres4   = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres5   = new ObservableRangeCollection<PhotoViewModel>();
    private ObservableRangeCollection<PhotoViewModel> tyres6   = new ObservableRangeCollection<PhotoViewModel>();
    /// <summary>
    /// Fixed status colours; they change only through the setters below.
    /// </summary>
    private Color  statusColorPrimary    = Color.FromArgb("#59ABC3");
    private Color statusColorBackground = Color.FromArgb("#EAF4F7");
    private string statusTitle;
    private string statusText1;
    /// <summary>
    /// The empty flags start true, so an empty list shows its empty state before Init computes the
    /// real values.
    /// </summary>
    private bool   showEmpty      = true;
    private bool   showEmptyTyre1 = true;
    private bool   showEmptyTyre2 = true;
    private bool   showEmptyTyre3 = true;
    private bool   showEmptyTyre4 = true;
    private bool   showEmptyTyre5 = true;
    private bool   showEmptyTyre6 = true;
    
    /// <summary>
    /// False by default, so a non-tyre category shows the primary list and hides the tyre lists.
    /// </summary>
    private bool   tyresVisible   = false;
    private string image;
    private string abortText;
    private string maxDocuments;
    private string allowedFormats;
    private string maxPerDocument;
    private string maxTotal;
    private string close;
    private string send;
    private string emptyText;
    private string editorLabel;
    private string editorPlaceholder;
    private string comment;
    private string tyre1Title;
    private string tyre2Title;
    private string tyre3Title;
    private string tyre4Title;
    private string tyre5Title;
    private string tyre6Title;

    /// <summary>
    /// Set from Category.Type in Init and used by the setup switch; later changes to the category's
    /// type are not followed.
    /// </summary>
    private TrailerCheckCategoryType type;
    /// <summary>
    /// The object Init receives. The page's collections and its photo counter are read from it, so
    /// it must be set before any add or delete runs.
    /// </summary>
    private TrailerCheckCategory     category;
    
    /// <summary>
    /// Each command is created once in the constructor; the setters only matter if a command object
    /// is replaced afterwards.
    /// </summary>
    private ICommand cropPhotoCommand;
    private ICommand cancelCommand;
    private ICommand addPhotoCommand;
    private ICommand deletePhotoCommand;
    private ICommand addPhotoTyre1Command;
    private ICommand deletePhotoTyre1Command;
    private ICommand addPhotoTyre2Command;
    private ICommand deletePhotoTyre2Command;
    private ICommand addPhotoTyre3Command;
    private ICommand deletePhotoTyre3Command;
    private ICommand addPhotoTyre4Command;
    private ICommand deletePhotoTyre4Command;
    private ICommand addPhotoTyre5Command;
    private ICommand deletePhotoTyre5Command;
    private ICommand addPhotoTyre6Command;
    private ICommand deletePhotoTyre6Command;
    private ICommand closeGuestSessionCommand;
    
    #endregion

    #region Bindable Properties

    /// <summary>
    /// Equals on a collection compares references here, so assigning the same collection object
    /// raises nothing, while a different object with identical photos raises a change on Items.
    /// </summary>
    public ObservableRangeCollection<PhotoViewModel> Items {
        get => items;
        set
        {
            if (Equals(items, value)) { return; }
            items = value;
            RaisePropertyChanged(nameof(Items));
        }
    }
    
    /// <summary>
    /// Tyres1 to Tyres6 repeat the reference-based check of Items. Handlers stay attached to the
    /// collection that was assigned in setup, so a replacement assigned here would not update its
    /// empty flag.
    /// </summary>
    public ObservableRangeCollection<PhotoViewModel> Tyres1 {
        get => tyres1;
        set
        {
            if (Equals(tyres1, value)) { return; }
            tyres1 = value;
            RaisePropertyChanged(nameof(Tyres1));
        }
    }
    
    public ObservableRangeCollection<PhotoViewModel> Tyres2 {
        get => tyres2;
        set
        {
            if (Equals(tyres2, value)) { return; }
            tyres2 = value;
            RaisePropertyChanged(nameof(Tyres2));
        }
    }
    
    public ObservableRangeCollection<PhotoViewModel> Tyres3 {
        get => tyres3;
        set
        {
            if (Equals(tyres3, value)) { return; }
            tyres3 = value;
            RaisePropertyChanged(nameof(Tyres3));
        }
    }
    
    public ObservableRangeCollection<PhotoViewModel> Tyres4 {
        get => tyres4;
        set
        {
            if (Equals(tyres4, value)) { return; }
            tyres4 = value;
            RaisePropertyChanged(nameof(Tyres4));
        }
    }
    
    public ObservableRangeCollection<PhotoViewModel> Tyres5 {
        get => tyres5;
        set
        {
            if (Equals(tyres5, value)) { return; }
            tyres5 = value;
            RaisePropertyChanged(nameof(Tyres5));
        }
    }
    
    public ObservableRangeCollection<PhotoViewModel> Tyres6 {
        get => tyres6;
        set
        {
            if (Equals(tyres6, value)) { return; }
            tyres6 = value;
            RaisePropertyChanged(nameof(Tyres6));
        }
    }
    
    /// <summary>
    /// Uses Equals rather than ==, so whether a change is raised follows Color's own equality.
    /// </summary>
    public Color StatusColorPrimary {
        get => statusColorPrimary;
        set
        {
            if (Equals(statusColorPrimary, value)) { return; }
            statusColorPrimary = value;
            RaisePropertyChanged(nameof(StatusColorPrimary));
        }
    }

    public Color StatusColorBackground {
        get => statusColorBackground;
        set
        {
            if (Equals(statusColorBackground, value)) { return; }
            statusColorBackground = value;
            RaisePropertyChanged(nameof(StatusColorBackground));
        }
    }

    /// <summary>
    /// String properties compare ordinally: "Ok" and "OK" differ and raise a change, while
    /// assigning the same translation twice raises nothing, and null equals null.
    /// </summary>
    public string StatusTitle {
        get => statusTitle;
        set
        {
            if (string.Equals(statusTitle, value, StringComparison.Ordinal)) { return; }
            statusTitle = value;
            RaisePropertyChanged(nameof(StatusTitle));
        }
    }

    /// <summary>
    /// The instruction text chosen per category type in setup.
    /// </summary>
    public string StatusText1 {
        get => statusText1;
        set
        {
            if (string.Equals(statusText1, value, StringComparison.Ordinal)) { return; }
            statusText1 = value;
            RaisePropertyChanged(nameof(StatusText1));
        }
    }

    /// <summary>
    /// Boolean flags compare with ==, so handler runs that leave the emptiness unchanged, such as a
    /// count going from 1 to 2, raise no notification.
    /// </summary>
    public bool ShowEmpty {
        get => showEmpty;
        set
        {
            if (showEmpty == value) { return; }
            showEmpty = value;
            RaisePropertyChanged(nameof(ShowEmpty));
        }
    }
    
    public bool ShowEmptyTyre1 {
        get => showEmptyTyre1;
        set
        {
            if (showEmptyTyre1 == value) { return; }
            showEmptyTyre1 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre1));
        }
    }
    
    public bool ShowEmptyTyre2 {
        get => showEmptyTyre2;
        set
        {
            if (showEmptyTyre2 == value) { return; }
            showEmptyTyre2 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre2));
        }
    }
    
    public bool ShowEmptyTyre3 {
        get => showEmptyTyre3;
        set
        {
            if (showEmptyTyre3 == value) { return; }
            showEmptyTyre3 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre3));
        }
    }
    
    public bool ShowEmptyTyre4 {
        get => showEmptyTyre4;
        set
        {
            if (showEmptyTyre4 == value) { return; }
            showEmptyTyre4 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre4));
        }
    }
    
    public bool ShowEmptyTyre5 {
        get => showEmptyTyre5;
        set
        {
            if (showEmptyTyre5 == value) { return; }
            showEmptyTyre5 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre5));
        }
    }
    
    public bool ShowEmptyTyre6 {
        get => showEmptyTyre6;
        set
        {
            if (showEmptyTyre6 == value) { return; }
            showEmptyTyre6 = value;
            RaisePropertyChanged(nameof(ShowEmptyTyre6));
        }
    }
    
    /// <summary>
    /// Computed from TyresVisible and never stored; its only notification comes from the
    /// TyresVisible setter.
    /// </summary>
    public bool PrimaryVisible => !TyresVisible;
    
    public bool TyresVisible {
        get => tyresVisible;
        set
        {
            if (tyresVisible == value) { return; }
            tyresVisible = value;
            // PrimaryVisible is raised here because it has no setter of its own; without this
            // line, views bound to it would keep the old value.
            RaisePropertyChanged(nameof(PrimaryVisible));
            RaisePropertyChanged(nameof(TyresVisible));
        }
    }

    /// <summary>
    /// The header image name exactly as SetupTypeSpecificContent sets it; nothing here resolves or
    /// checks it.
    /// </summary>
    public string Image {
        get => image;
        set
        {
            if (string.Equals(image, value, StringComparison.Ordinal)) { return; }
            image = value;
            RaisePropertyChanged(nameof(Image));
        }
    }
    
    public string AbortText {
        get => abortText;
        set
        {
            if (string.Equals(abortText, value, StringComparison.Ordinal)) { return; }
            abortText = value;
            RaisePropertyChanged(nameof(AbortText));
        }
    }
    
    /// <summary>
    /// MaxDocuments, AllowedFormats, MaxPerDocument and MaxTotal hold translated label text only;
    /// the enforced limit is _maxFiles, not these strings.
    /// </summary>
    public string MaxDocuments {
        get => maxDocuments;
        set
        {
            if (string.Equals(maxDocuments, value, StringComparison.Ordinal)) { return; }
            maxDocuments = value;
            RaisePropertyChanged(nameof(MaxDocuments));
        }
    }
    
    public string AllowedFormats {
        get => allowedFormats;
        set
        {
            if (string.Equals(allowedFormats, value, StringComparison.Ordinal)) { return; }
            allowedFormats = value;
            RaisePropertyChanged(nameof(AllowedFormats));
        }
    }
    
    public string MaxPerDocument {
        get => maxPerDocument;
        set
        {
            if (string.Equals(maxPerDocument, value, StringComparison.Ordinal)) { return; }
            maxPerDocument = value;
            RaisePropertyChanged(nameof(MaxPerDocument));
        }
    }
    
    public string MaxTotal {
        get => maxTotal;
        set
        {
            if (string.Equals(maxTotal, value, StringComparison.Ordinal)) { return; }
            maxTotal = value;
            RaisePropertyChanged(nameof(MaxTotal));
        }
    }
    
    /// <summary>
    /// A label string, not an action; closing the guest session goes through
    /// CloseGuestSessionCommand.
    /// </summary>
    public string Close {
        get => close;
        set
        {
            if (string.Equals(close, value, StringComparison.Ordinal)) { return; }
            close = value;
            RaisePropertyChanged(nameof(Close));
        }
    }
    
    public string Send {
        get => send;
        set
        {
            if (string.Equals(send, value, StringComparison.Ordinal)) { return; }
            send = value;
            RaisePropertyChanged(nameof(Send));
        }
    }

    /// <summary>
    /// Label text for the empty state that the ShowEmpty flags toggle.
    /// </summary>
    public string EmptyText {
        get => emptyText;
        set
        {
            if (string.Equals(emptyText, value, StringComparison.Ordinal)) { return; }
            emptyText = value;
            RaisePropertyChanged(nameof(EmptyText));
        }
    }
    
    public string EditorLabel {
        get => editorLabel;
        set
        {
            if (string.Equals(editorLabel, value, StringComparison.Ordinal)) { return; }
            editorLabel = value;
            RaisePropertyChanged(nameof(EditorLabel));
        }
    }
    
    public string EditorPlaceholder {
        get => editorPlaceholder;
        set
        {
            if (string.Equals(editorPlaceholder, value, StringComparison.Ordinal)) { return; }
            editorPlaceholder = value;
            RaisePropertyChanged(nameof(EditorPlaceholder));
        }
    }
    
    /// <summary>
    /// Editor text with the same ordinal change check; nothing in these parts assigns it.
    /// </summary>
    public string Comment {
        get => comment;
        set
        {
            if (string.Equals(comment, value, StringComparison.Ordinal)) { return; }
            comment = value;
            RaisePropertyChanged(nameof(Comment));
        }
    }
    
    /// <summary>
    /// Tyre titles are set once in SetupLocalizedStrings, each as the shared translation plus the
    /// tyre number.
    /// </summary>
    public string Tyre1Title {
        get => tyre1Title;
        set {
            if (string.Equals(tyre1Title, value, StringComparison.Ordinal)) { return; }
            tyre1Title = value;
            RaisePropertyChanged(nameof(Tyre1Title));
        }
    }
    
    public string Tyre2Title {
        get => tyre2Title;
        set {
            if (string.Equals(tyre2Title, value, StringComparison.Ordinal)) { return; }
            tyre2Title = value;
            RaisePropertyChanged(nameof(Tyre2Title));
        }
    }
    
    public string Tyre3Title {
        get => tyre3Title;
        set {
            if (string.Equals(tyre3Title, value, StringComparison.Ordinal)) { return; }
            tyre3Title = value;
            RaisePropertyChanged(nameof(Tyre3Title));
        }
    }
    
    public string Tyre4Title {
        get => tyre4Title;
        set {
            if (string.Equals(tyre4Title, value, StringComparison.Ordinal)) { return; }
            tyre4Title = value;
            RaisePropertyChanged(nameof(Tyre4Title));
        }
    }
    
    public string Tyre5Title {
        get => tyre5Title;
        set {
            if (string.Equals(tyre5Title, value, StringComparison.Ordinal)) { return; }
            tyre5Title = value;
            RaisePropertyChanged(nameof(Tyre5Title));
        }
    }
    
    public string Tyre6Title {
        get => tyre6Title;
        set {
            if (string.Equals(tyre6Title, value, StringComparison.Ordinal)) { return; }
            tyre6Title = value;
            RaisePropertyChanged(nameof(Tyre6Title));
        }
    }

    /// <summary>
    /// Compared with ==, so reassigning the same enum value raises nothing.
    /// </summary>
    public TrailerCheckCategoryType Type {
        get => type;
        set
        {
            if (type == value) { return; }
            type = value;
            RaisePropertyChanged(nameof(Type));
        }
    }

    /// <summary>
    /// Replacing Category after Init does not rebind Items or the tyre lists, since only the setup
    /// switch reads the category's collections.
    /// </summary>
    public TrailerCheckCategory Category {
        get => category;
        set
        {
            if (Equals(category, value)) { return; }
            category = value;
            RaisePropertyChanged(nameof(Category));
        }
    }
    
    /// <summary>
    /// The command properties below share the reference-equality setter; bindings read them once
    /// the constructor has assigned them.
    /// </summary>
    public ICommand CropPhotoCommand {
        get => cropPhotoCommand;
        set
        {
            if (Equals(cropPhotoCommand, value)) { return; }
            cropPhotoCommand = value;
            RaisePropertyChanged(nameof(CropPhotoCommand));
        }
    }

    public ICommand CancelCommand {
        get => cancelCommand;
        set
        {
            if (Equals(cancelCommand, value)) { return; }
            cancelCommand = value;
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    public ICommand AddPhotoCommand {
        get => addPhotoCommand;
        set
        {
            if (Equals(addPhotoCommand, value)) { return; }
            addPhotoCommand = value;
            RaisePropertyChanged(nameof(AddPhotoCommand));
        }
    }

    public ICommand DeletePhotoCommand {
        get => deletePhotoCommand;
        set
        {
            if (Equals(deletePhotoCommand, value)) { return; }
            deletePhotoCommand = value;
            RaisePropertyChanged(nameof(DeletePhotoCommand));
        }
    }
    
    public ICommand AddPhotoTyre1Command {
        get => addPhotoTyre1Command;
        set
        {
            if (Equals(addPhotoTyre1Command, value)) { return; }
            addPhotoTyre1Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre1Command));
        }
    }

    public ICommand DeletePhotoTyre1Command {
        get => deletePhotoTyre1Command;
        set
        {
            if (Equals(deletePhotoTyre1Command, value)) { return; }
            deletePhotoTyre1Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre1Command));
        }
    }
    
    public ICommand AddPhotoTyre2Command {
        get => addPhotoTyre2Command;
        set
        {
            if (Equals(addPhotoTyre2Command, value)) { return; }
            addPhotoTyre2Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre2Command));
        }
    }

    public ICommand DeletePhotoTyre2Command {
        get => deletePhotoTyre2Command;
        set
        {
            if (Equals(deletePhotoTyre2Command, value)) { return; }
            deletePhotoTyre2Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre2Command));
        }
    }
    
    public ICommand AddPhotoTyre3Command {
        get => addPhotoTyre3Command;
        set
        {
            if (Equals(addPhotoTyre3Command, value)) { return; }
            addPhotoTyre3Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre3Command));
        }
    }

    public ICommand DeletePhotoTyre3Command {
        get => deletePhotoTyre3Command;
        set
        {
            if (Equals(deletePhotoTyre3Command, value)) { return; }
            deletePhotoTyre3Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre3Command));
        }
    }
    
    public ICommand AddPhotoTyre4Command {
        get => addPhotoTyre4Command;
        set
        {
            if (Equals(addPhotoTyre4Command, value)) { return; }
            addPhotoTyre4Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre4Command));
        }
    }

    public ICommand DeletePhotoTyre4Command {
        get => deletePhotoTyre4Command;
        set
        {
            if (Equals(deletePhotoTyre4Command, value)) { return; }
            deletePhotoTyre4Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre4Command));
        }
    }
    
    public ICommand AddPhotoTyre5Command {
        get => addPhotoTyre5Command;
        set
        {
            if (Equals(addPhotoTyre5Command, value)) { return; }
            addPhotoTyre5Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre5Command));
        }
    }

    public ICommand DeletePhotoTyre5Command {
        get => deletePhotoTyre5Command;
        set
        {
            if (Equals(deletePhotoTyre5Command, value)) { return; }
            deletePhotoTyre5Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre5Command));
        }
    }
    
    public ICommand AddPhotoTyre6Command {
        get => addPhotoTyre6Command;
        set
        {
            if (Equals(addPhotoTyre6Command, value)) { return; }
            addPhotoTyre6Command = value;
            RaisePropertyChanged(nameof(AddPhotoTyre6Command));
        }
    }

    public ICommand DeletePhotoTyre6Command {
        get => deletePhotoTyre6Command;
        set
        {
            if (Equals(deletePhotoTyre6Command, value)) { return; }
            deletePhotoTyre6Command = value;
            RaisePropertyChanged(nameof(DeletePhotoTyre6Command));
        }
    }
    
    /// <summary>
    /// Points at CloseGuestSession, the only command that does not touch the photo lists.
    /// </summary>
    public ICommand CloseGuestSessionCommand {
        get => closeGuestSessionCommand;
        set
        {
            if (Equals(closeGuestSessionCommand, value)) { return; }
            closeGuestSessionCommand = value;
            RaisePropertyChanged(nameof(CloseGuestSessionCommand));
        }
    }
    
    #endregion

    #region Constructors

    /// <summary>
    /// Runs before Init, so every command exists before any binding reads it. The add and delete
    /// actions use Category, which is assigned only in Init.
    /// </summary>
    public TrailercheckDamageCategoryPageModel()
    {
        // Delete and crop commands take the tapped photo as the command parameter; the add
        // commands take none and act on their fixed list.
        DeletePhotoCommand           = new Command<PhotoViewModel>(p => DeletePhoto(p));
        // Command runs the async lambda without awaiting it, so Execute returns at the lambda's
        // first await while the work continues.
        CropPhotoCommand             = new Command<PhotoViewModel>(async p => await CropPhoto(p));
        AddPhotoCommand              = new Command(async () => await AddPhoto());
        CancelCommand                = new Command(async () => await Cancel());
        CloseGuestSessionCommand     = new Command(async () => await CloseGuestSession());
        // Each tyre gets its own add and delete pair, bound to Tyres1 through Tyres6 in turn; add
        // and delete never cross between lists.
        AddPhotoTyre1Command         = new Command(async () => await AddPhotoTyre1());
        DeletePhotoTyre1Command      = new Command<PhotoViewModel>(p => DeleteTyre1(p));
        AddPhotoTyre2Command         = new Command(async () => await AddPhotoTyre2());
        DeletePhotoTyre2Command      = new Command<PhotoViewModel>(p => DeleteTyre2(p));
        AddPhotoTyre3Command         = new Command(async () => await AddPhotoTyre3());
        DeletePhotoTyre3Command      = new Command<PhotoViewModel>(p => DeleteTyre3(p));
        AddPhotoTyre4Command         = new Command(async () => await AddPhotoTyre4());
        DeletePhotoTyre4Command      = new Command<PhotoViewModel>(p => DeleteTyre4(p));
        AddPhotoTyre5Command         = new Command(async () => await AddPhotoTyre5());
        DeletePhotoTyre5Command      = new Command<PhotoViewModel>(p => DeleteTyre5(p));
        AddPhotoTyre6Command         = new Command(async () => await AddPhotoTyre6());
        DeletePhotoTyre6Command      = new Command<PhotoViewModel>(p => DeleteTyre6(p));
    }

    #endregion
}
