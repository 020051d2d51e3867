/*
 * Prepares the page from the category handed to it, and reacts when data is returned to it or its
 * view appears. Init stores the category and its type, and the type then decides which collections
 * the page binds to: the tyre type uses six per-tyre lists, and every other listed type uses the
 * single Photos list. Labels are filled from the translation service on each Init. ReverseInit
 * passes returned path pairs to RefreshImage, and OnViewAppeared re-issues each collection's
 * contents so the bound lists refresh.
 */
using System;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public partial class TrailercheckDamageCategoryPageModel
{
    #region Lifecycle Methods

    public override void Init(object initData)
    {
        base.Init(initData);

        // Only a TrailerCheckCategory is taken. Any other value, including null, leaves Category
        // and Type as they were, and a matching case in SetupTypeSpecificContent still reads from
        // Category.
        if (initData is TrailerCheckCategory category)
        {
            Category = category;
            Type     = category.Type;
        }

        // Must run after Category and Type are set, because the switch reads both.
        SetupTypeSpecificContent();
        SetupLocalizedStrings();
    }

    /// <summary>
    /// Each case sets the title, header image and instruction text, then adopts the category's own
    /// collection objects and subscribes to them. A Type not listed here sets nothing, so the
    /// defaults remain: empty collections, every empty flag true and TyresVisible false.
    /// </summary>
    private void SetupTypeSpecificContent()
    {
        switch (Type)
        {
            case TrailerCheckCategoryType.Tyres:
                Title          = TranslationsService.Translate("reifen").UpperCaseFirstChar();
                Image          = "mda_status_reifen_damage";
                StatusText1    = TranslationsService.Translate("bitte_1_foto_reifen");
                // Switches the view from the single list to the six tyre lists; the setter also
                // raises PrimaryVisible. Items stays the default empty collection, with no handler
                // attached.
                TyresVisible   = true;
                // Each tyre property becomes the collection the category returns, so adds and
                // removes on this page act on those objects.
                Tyres1         = Category.Tyres1;
                Tyres2         = Category.Tyres2;
                Tyres3         = Category.Tyres3;
                Tyres4         = Category.Tyres4;
                Tyres5         = Category.Tyres5;
                Tyres6         = Category.Tyres6;
                // Handlers are attached after the assignments above, so they listen to the
                // category's collections rather than the discarded defaults.
                Tyres1.CollectionChanged += OnTyres1CollectionChanged;
                Tyres2.CollectionChanged += OnTyres2CollectionChanged;
                Tyres3.CollectionChanged += OnTyres3CollectionChanged;
                Tyres4.CollectionChanged += OnTyres4CollectionChanged;
                Tyres5.CollectionChanged += OnTyres5CollectionChanged;
                Tyres6.CollectionChanged += OnTyres6CollectionChanged;

                // Set once here because the handlers fire only on later changes; a category that
                // arrives with one photo on tyre 2 shows ShowEmptyTyre2 false at once.
                ShowEmptyTyre1             = Tyres1.Count == 0;
                ShowEmptyTyre2             = Tyres2.Count == 0;
                ShowEmptyTyre3             = Tyres3.Count == 0;
                ShowEmptyTyre4             = Tyres4.Count == 0;
                ShowEmptyTyre5             = Tyres5.Count == 0;
                ShowEmptyTyre6             = Tyres6.Count == 0;

                break;
            case TrailerCheckCategoryType.Tarpaulin:
                Title       = TranslationsService.Translate("plane").UpperCaseFirstChar();
                Image       = "mda_status_plane_damage";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_plane");
                // Items becomes the collection Category.Photos returns, so photos added or deleted
                // here land in that object. All non-tyre cases below follow this same pattern, and
                // only their texts and image differ.
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;

                break;
            case TrailerCheckCategoryType.Construction:
                Title       = TranslationsService.Translate("aufbau").UpperCaseFirstChar();
                Image       = "mda_status_aufbau_damage";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_aufbau");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.Doors:
                Title       = TranslationsService.Translate("tueren").UpperCaseFirstChar();
                Image       = "mda_status_tueren_damage.png";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_tueren");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.SideUnderrideGuard:
                Title       = TranslationsService.Translate("seitenanfahrschutz").UpperCaseFirstChar();
                Image       = "mda_status_seitenanfahrschutz_damage";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_seitenanfahrschutz");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.RearUnderrideGuard:
                Title       = TranslationsService.Translate("heckunterfahrtschutz").UpperCaseFirstChar();
                Image       = "mda_status_heckunterfahrtschutz_damage.png";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_heckunterfahrtschutz");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.SupportLegs:
                Title       = TranslationsService.Translate("stuetzbeine").UpperCaseFirstChar();
                Image       = "mda_status_stuetzbeine_damage";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_stuetzbeine");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.ElectricsLightingSystem:
                Title       = TranslationsService.Translate("elektrik_lichtanlage").UpperCaseFirstChar();
                Image       = "mda_status_elektrik_damage.png";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_2_fotos");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.Brakes:
                Title       = TranslationsService.Translate("bremsen").UpperCaseFirstChar();
                Image       = "mda_status_bremsen_damage.png";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_2_fotos_35061");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
            case TrailerCheckCategoryType.VentilationSystem:
                Title       = TranslationsService.Translate("luftanlage").UpperCaseFirstChar();
                Image       = "mda_status_luftanlage_damage.png";
                StatusText1 = TranslationsService.Translate("bitte_1_foto_2_fotos_35062");
                Items       = Category.Photos;
                Items.CollectionChanged += OnItemsCollectionChanged;
                ShowEmpty   = Items.Count == 0;
                break;
        }
    }

    /// <summary>
    /// Fills every label whatever the Type, so the tyre titles are set even for non-tyre
    /// categories.
    /// </summary>
    private void SetupLocalizedStrings()
    {
        StatusTitle        = TranslationsService.Translate("hinweis");
        Send               = TranslationsService.Translate("senden");
        AbortText          = TranslationsService.Translate("abbrechen");
        Close              = TranslationsService.Translate("schliessen");
        MaxDocuments       = TranslationsService.Translate("max_erlaubte_anzahl_dokumente");
        AllowedFormats     = TranslationsService.Translate("erlaubte_dateiformate");
        MaxPerDocument     = TranslationsService.Translate("max_groesse_pro_dokument");
        MaxTotal           = TranslationsService.Translate("max_groesse_gesamt");
        EmptyText          = TranslationsService.Translate("haben_keine_dateien_ausgewaehlt");
        // Joins two translations with the second in parentheses, giving the form "X (Y)".
        EditorLabel        = TranslationsService.Translate("anmerkungen") + " (" + TranslationsService.Translate("optional") + ")";
        EditorPlaceholder  = TranslationsService.Translate("nachricht");
        // The tyre titles append a space and the digit 1 to 6 to one shared translation, for
        // example the translation followed by " 3" for the third tyre.
        Tyre1Title         = TranslationsService.Translate("reifen") + " 1";
        Tyre2Title         = TranslationsService.Translate("reifen") + " 2";
        Tyre3Title         = TranslationsService.Translate("reifen") + " 3";
        Tyre4Title         = TranslationsService.Translate("reifen") + " 4";
        Tyre5Title         = TranslationsService.Translate("reifen") + " 5";
        Tyre6Title         = TranslationsService.Translate("reifen") + " 6";
    }

    public override void ReverseInit(object returnedData)
    {
        base.ReverseInit(returnedData);
        
        // Anything other than a string array, including null, is ignored. The array is passed on
        // unchecked, so it must hold the old path and then the new path.
        if (!(returnedData is string[] images)) { return; }

        RefreshImage(images);
    }

    /// <summary>
    /// Each collection is replaced with a fresh List copy of its own contents. The photos stay the
    /// same, but the collection issues change notifications again, which also reruns the subscribed
    /// empty-flag handlers. The copy is built first so that the collection is not enumerated while
    /// it is being rewritten.
    /// </summary>
    protected override Task OnViewAppeared()
    {
        Items.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Items));
        Tyres1.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres1));
        Tyres2.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres2));
        Tyres3.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres3));
        Tyres4.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres4));
        Tyres5.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres5));
        Tyres6.ReplaceRange(new System.Collections.Generic.List<PhotoViewModel>(Tyres6));

        return base.OnViewAppeared();
    }

    #endregion
}
