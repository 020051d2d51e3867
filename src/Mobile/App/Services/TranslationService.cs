/*
 * Looks up display text by key in a dictionary held in a static field that every instance shares,
 * and passes character conversion on to an injected converter. The field starts null, so
 * EnsureTranslationCache or ReplaceTranslationSet has to assign it before Translate looks anything
 * up. EnsureTranslationCache loads once: it uses the set stored by the settings repository, or,
 * when none is stored, fills the dictionary from the two built-in English lists.
 * ReplaceTranslationSet can swap the whole set at any time, and the array overload of Translate
 * joins single-key lookups with a delimiter. Convert and ConvertChar use the converter only and
 * share no state with the translation side.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;

namespace GalroVex.Mobile.App.Services;

/// <summary>
/// Implements ITranslationService. Instance fields hold the two injected dependencies, but the
/// lookup dictionary is static, so every TranslationService object reads and writes the same set.
/// Loading it through one instance makes it visible to all others, and ReplaceTranslationSet on any
/// instance changes what all of them return from then on. Only the converter-based methods depend
/// purely on the instance.
/// </summary>
public class TranslationService : ITranslationService
{
    /// <summary>
    /// Source of a previously stored translation set. Only EnsureTranslationCache reads it, and
    /// only while the static dictionary is still null; once that field is set, later calls return
    /// before they reach the repository.
    /// </summary>
    private readonly ISettingsRepository _settingsRepository;
    /// <summary>
    /// Used only by Convert and ConvertChar, which pass their input straight through to it; nothing
    /// in the translation lookup touches this converter.
    /// </summary>
    private readonly IUnicodeToLatinConverter _unicodeToLatinConverter;

    /// <summary>
    /// Only stores the dependencies and loads nothing. Constructing a new instance leaves the
    /// static dictionary as it was: null on first use, or whatever an earlier load or replacement
    /// put there.
    /// </summary>
    public TranslationService(ISettingsRepository settingsRepository, IUnicodeToLatinConverter unicodeToLatinConverter)
    {
        // No null check: a null repository only shows up when EnsureTranslationCache calls
        // GetTranslationSet on it and gets a NullReferenceException.
        _settingsRepository = settingsRepository;
        // Also unchecked: a null converter fails on the first call to Convert or ConvertChar, not
        // here.
        _unicodeToLatinConverter = unicodeToLatinConverter;
    }

    /// <summary>
    /// Static and null until first assigned. EnsureTranslationCache treats null as "not loaded yet"
    /// and any non-null dictionary, even an empty one, as loaded. The dictionary built for the
    /// defaults uses the default string comparer, so lookups there are case-sensitive: "login"
    /// finds "Login", but "Login" as a key would not match it. A set from the repository or from
    /// ReplaceTranslationSet keeps whatever comparer it was created with.
    /// </summary>
    private static Dictionary<string, string> _translationDictionary;

    /// <summary>
    /// Returns the text for key, optionally with its first character upper-cased. It reads the
    /// static dictionary directly and never triggers a load, so one of EnsureTranslationCache or
    /// ReplaceTranslationSet must have run first. With the built-in set, Translate("abbrechen")
    /// gives "Cancel" and Translate("in_bearbeitung", true) gives "In progress".
    /// </summary>
    public string Translate(string key, bool shouldUppercaseFirst = false)
    {
        // The second argument is the fallback text handed to GetValueWithDefault. It is built on
        // every call, whether the key is found or not, and it names the key itself: for key "foo"
        // it reads "ERROR LOCAL foo MISSING". Because it starts with an upper-case letter, the
        // upper-casing step below leaves it unchanged.
        var result = _translationDictionary.GetValueWithDefault(key, "ERROR LOCAL " + key + " MISSING");

        // Without the flag the result is returned exactly as found, including a lower-case start
        // such as "optional" or "landing legs".
        if (shouldUppercaseFirst)
        {
            // Guards the result[0] index below. An empty string would make the indexer throw, and
            // a null result is caught before any indexing. Whitespace-only text such as "  " also
            // ends here, so with the flag it comes back as an empty string rather than as the
            // stored spaces.
            if (string.IsNullOrWhiteSpace(result))
            {
                // Empty, not null, so callers that concatenate or measure the result need no extra
                // null check on this path.
                return string.Empty;
            }
            
            // Upper-cases only the first character, using the current culture, and keeps the rest
            // as it is: "in progress" becomes "In progress", "landing legs" becomes "Landing
            // legs", "identity card" becomes "Identity card", and "Yes" stays "Yes". A leading
            // space is not skipped, so text such as " ok" would come back unchanged because
            // char.ToUpper(' ') is still a space.
            return char.ToUpper(result[0]) + result.Substring(1);
        }
        // Unflagged path: the lookup result, or the fallback text, goes back untouched.
        return result;
    }

    /// <summary>
    /// Translates each key with the single-key overload, which never upper-cases, and joins the
    /// results in array order. With the built-in set, keys {"ja_1", "nein_1"} and delimiter " / "
    /// give "Yes / No". An empty array gives an empty string, and a missing key puts its "ERROR
    /// LOCAL ... MISSING" fallback at its own position instead of being dropped.
    /// </summary>
    public string Translate(string[] keys, string delimiter)
    {
        // Select is lazy, so no lookup happens until string.Join enumerates the sequence. A null
        // keys array makes Select throw ArgumentNullException right here.
        var translations = keys.Select(s => Translate(s));
        // string.Join treats a null delimiter as an empty string, so with null the translations
        // would run together, e.g. "YesNo".
        return string.Join(delimiter, translations);
    }

    /// <summary>
    /// Loads the shared dictionary once per process. While the field is non-null every later call
    /// returns at the first check without touching the repository, so a newer stored set is only
    /// picked up through ReplaceTranslationSet or after the field has been reset to null. The
    /// result is either the stored set or the built-in English defaults, never a merge of the two.
    /// </summary>
    public async Task EnsureTranslationCache()
    {
        // Any non-null dictionary counts as loaded, including one set by ReplaceTranslationSet and
        // an empty one.
        if (_translationDictionary != null) return;

        // New empty dictionary with the default string comparer. The null branch below fills it
        // with the defaults, and the else branch drops it in favour of the stored set.
        _translationDictionary = new Dictionary<string, string>();

        // Awaited repository read. A null result means that no set is stored, and the built-in
        // defaults are used instead.
        var storedTranslations = await _settingsRepository.GetTranslationSet();

        // Only null selects the defaults. An empty stored dictionary goes to the else branch and
        // becomes the active set, after which every key resolves to its fallback text.
        if (storedTranslations == null)
        {
            // GetDefaultLngTranslations1 builds a new list on each call, so appending the second
            // list below changes only this local copy and not what later callers receive.
            var translations = GetDefaultLngTranslations1();
            // Appends the second list after the first, so Add below sees every key of list one,
            // then every key of list two. A key that appears in both lists fails on its occurrence
            // in list two.
            translations.AddRange(GetDefaultLngTranslations2());

            // Insertion follows list order, which decides which entry the error reports when two
            // share a key: the later one, because the earlier one was already added without
            // complaint.
            foreach (var translation in translations)
            {
                // Dictionary.Add throws ArgumentException when the key is already present, whereas
                // the indexer would silently overwrite it; using Add is what makes a duplicate key
                // visible here.
                try
                {
                    // Keys such as "ladungssicherung" and "ladungssicherung_", or "von" and
                    // "von_ergebnissen", differ in their characters, so both of each pair are
                    // accepted even where their texts match. The entry keyed by
                    // TranslationKeys.Delete is added like any other and would collide if that
                    // constant equalled a literal key elsewhere in either list.
                    _translationDictionary.Add(translation.Key, translation.Value);
                }
                catch (Exception)
                {
                    // The message is built from the key alone; for a repeated "ok" it reads "Key:
                    // ok has a duplicate!!!".
                    throw new Exception("Key: " + translation.Key + " has a duplicate!!!");
                }
            }
        }
        else
        {
            // The stored dictionary becomes the active set and the field refers to the very object
            // the repository returned. Keys it lacks are not filled in from the defaults, so they
            // produce the fallback text even when a built-in entry exists for them.
            _translationDictionary = storedTranslations;
        }
    }

    /// <summary>
    /// Swaps the whole shared set for every instance at once, and later Translate calls use it
    /// immediately. The reference is kept, not copied, so changes the caller later makes to the
    /// same dictionary show up in lookups. Passing null puts the service back into the unloaded
    /// state, so the next EnsureTranslationCache call loads again from the repository or the
    /// defaults.
    /// </summary>
    public void ReplaceTranslationSet(Dictionary<string, string> translations)
    {
        // No validation or merging: keys missing from translations fall back exactly like unknown
        // keys, and a non-null set also stops EnsureTranslationCache from loading.
        _translationDictionary = translations;
    }
    
    /// <summary>
    /// Static, so the built-in English texts can be had without an instance. Together with
    /// GetDefaultLngTranslations2 it forms one key space: keys must be unique across both lists,
    /// because EnsureTranslationCache adds them all into a single dictionary and throws on the
    /// first repeat.
    /// </summary>
    public static List<KeyValuePair<string, string>> GetDefaultLngTranslations1()
    {
        // A list of pairs rather than a dictionary, so a duplicate key is not caught while
        // building it; it only surfaces when EnsureTranslationCache adds the entries. Values are
        // returned verbatim by Translate, including markup such as "</br>" in the consent text and
        // trailing colons such as "Tel:", which Translate does not strip.
        List<KeyValuePair<string, string>> translations = new List<KeyValuePair<string, string>>
        {
            new KeyValuePair<string, string>("login", "Login"),
            new KeyValuePair<string, string>("e_mail_adresse", "E-mail address"),
            new KeyValuePair<string, string>("passwort", "Password"),
            new KeyValuePair<string, string>("andere_sprachen", "Other languages"),
            new KeyValuePair<string, string>("login_vergessen", "Forgotten your password?"),
            new KeyValuePair<string, string>("guided_tour", "Guided Tour"),
            new KeyValuePair<string, string>("kontakt", "Contact"),
            new KeyValuePair<string, string>("achtung", "Warning:"),
            new KeyValuePair<string, string>("wartung_bestimmter_zeitraum_nicht_verfuegbar", "Due to maintenance work the logged in section is not available for a short period of time. Starting:"),
            new KeyValuePair<string, string>("ende_wartungsarbeiten", "Back online on:"),
            new KeyValuePair<string, string>("abbrechen", "Cancel"),
            new KeyValuePair<string, string>("akzeptieren", "Accept"),
            new KeyValuePair<string, string>("synchronisation_laeuft", "Synchronising..."),
            new KeyValuePair<string, string>("bitte_moment_geduld", "Please be patient!"),
            new KeyValuePair<string, string>("achtung_gross", "ATTENTION"),
            new KeyValuePair<string, string>("auftragsuebersicht", "Order overview"),
            new KeyValuePair<string, string>("finden_beauftragte_durchgefuehrte_transporte", "Here you can quickly and easily find your current and past transports."),
            new KeyValuePair<string, string>("erledigen_abrechnung_wenigen_klicks", "Complete your invoicing in just a few clicks."),
            new KeyValuePair<string, string>("kostenlos_in_27_sprachen_verfuegbar", "Available for free in 27 languages"),
            new KeyValuePair<string, string>("bitte_sprache_waehlen", "Please choose a language"),
            new KeyValuePair<string, string>("einstellungen", "Settings"),
            new KeyValuePair<string, string>("speichern", "Save"),
            new KeyValuePair<string, string>("version", "Version"),
            new KeyValuePair<string, string>("verbindung", "Connection"),
            new KeyValuePair<string, string>("neue_app_version_verfuegbar", "Your app is out of date."),
            new KeyValuePair<string, string>("bitte_app_store_intallieren_version", "Go to the store and get new version."),
            new KeyValuePair<string, string>("service_fehler_internetverbindung_ueberpruefen", "Service error. Please check your internet connection and try again!"),
            new KeyValuePair<string, string>("ok", "OK"),
            new KeyValuePair<string, string>("ortungsdienste", "Location services"),
            new KeyValuePair<string, string>("login_fehler", "Error"),
            new KeyValuePair<string, string>("von", "of"),
            new KeyValuePair<string, string>("wartungsarbeiten", "Maintenance work"),
            new KeyValuePair<string, string>("wichtiger_hinweis", "Important Note"),
            new KeyValuePair<string, string>("unbekannter_fehler", "An unknown error has occurred"),
            new KeyValuePair<string, string>("bitte_ueberpruefen_zugangsdaten_schreibweise_gross", "Please check your login details are correct (case sensitive)."),
            new KeyValuePair<string, string>("sollte_problem_ihren_persoenlichen_ansprechpartner", "If the problem persists, please contact your personal contact person at LKW ZALVIVIA."),
            new KeyValuePair<string, string>("dashboard", "Dashboard"),
            new KeyValuePair<string, string>("ansprechpartner", "Contact person"),
            new KeyValuePair<string, string>("feedback_geben", "Give feedback"),
            new KeyValuePair<string, string>("schliessen", "Close"),
            new KeyValuePair<string, string>("stichwort", "Keyword"),
            new KeyValuePair<string, string>("bitte_verfeinern_sie_ihre_suche_od_anderen_suchbegriff", "Please refine your search or enter a different search term."),
            new KeyValuePair<string, string>("alle", "All"),
            new KeyValuePair<string, string>("heute", "Today"),
            new KeyValuePair<string, string>("herr", "Mr"),
            new KeyValuePair<string, string>("beladestelle", "Loading point"),
            new KeyValuePair<string, string>("exportverzollung", "Export clearance"),
            new KeyValuePair<string, string>("importverzollung", "Import customs clearance"),
            new KeyValuePair<string, string>("entladestelle", "Offloading point"),
            new KeyValuePair<string, string>("transportauftragsbedingungen_app", "Terms of delivery"),
            new KeyValuePair<string, string>("ordrenummer", "Order number"),
            new KeyValuePair<string, string>("menge", "Quantity"),
            new KeyValuePair<string, string>("abgangsterminal", "Dep. Terminal"),
            new KeyValuePair<string, string>("empfangsterminal", "Arr. terminal"),
            new KeyValuePair<string, string>("abholcode", "Pick-up code"),
            new KeyValuePair<string, string>("ticketnummer", "Ticket number"),
            new KeyValuePair<string, string>("gewicht", "Weight"),
            new KeyValuePair<string, string>("offen", "Open"),
            new KeyValuePair<string, string>("bildquelle_auswaehlen", "Select image source"),
            new KeyValuePair<string, string>("upload_neu", "Upload"),
            new KeyValuePair<string, string>("service_fehler_bitte_erneut", "Service error. Please try again!"),
            new KeyValuePair<string, string>("in_bearbeitung", "in progress"),
            new KeyValuePair<string, string>("abgelehnt", "Rejected"),
            new KeyValuePair<string, string>("dokumente_geprueft_in_ordnung", "Your documents have been checked and are in order."),
            new KeyValuePair<string, string>("maximale_dokumentenanzahl_ueberschritten", "The maximum number of files is reached!"),
            new KeyValuePair<string, string>("keine_hochzuladenden_dateien", "No files to upload"),
            new KeyValuePair<string, string>("entschuldigung", "Sorry"),
            new KeyValuePair<string, string>("kamera", "Camera"),
            new KeyValuePair<string, string>("aktion_waehlen", "Please choose"),
            new KeyValuePair<string, string>("zuschneiden", "Crop"),
            new KeyValuePair<string, string>("gallerie", "Gallery"),
            new KeyValuePair<string, string>(TranslationKeys.Delete, "Delete"),
            new KeyValuePair<string, string>("suche", "Search"),
            new KeyValuePair<string, string>("kontakte", "Contacts"),
            new KeyValuePair<string, string>("von_land", "From country"),
            new KeyValuePair<string, string>("nach_land", "To country"),
            new KeyValuePair<string, string>("land_waehlen", "Select a country"),
            new KeyValuePair<string, string>("plz_angeben", "Please quote post code!"),
            new KeyValuePair<string, string>("ansprechpartner_suchen", "Search for contact person"),
            new KeyValuePair<string, string>("bitte_fuellen_rot_markierten_felder", "Please fill the fields marked in red."),
            new KeyValuePair<string, string>("zuletzt_verwendet", "Last used"),
            new KeyValuePair<string, string>("alle_verfuegbaren_laender", "All available countries"),
            new KeyValuePair<string, string>("suchergebnis", "Result"),
            new KeyValuePair<string, string>("suche_kein_ergebnis", "Your search returned no results."),
            new KeyValuePair<string, string>("moechten_diesen_ansprechpartner_wirklich_loeschen", "Do you really want to delete this contact/these contacts?"),
            new KeyValuePair<string, string>("aktuell_wurden_keine_ansprechpartner_hinzugefuegt", "No contacts have been added yet"),
            new KeyValuePair<string, string>("suchen_ansprechpartner_fuegen_kontakt_liste", "Look for a contact and add the contact to your list."),
            new KeyValuePair<string, string>("sprache", "Language"),
            new KeyValuePair<string, string>("user_einstellungen", "User settings"),
            new KeyValuePair<string, string>("sonstiges", "Miscellaneous"),
            new KeyValuePair<string, string>("nutzungsbedingungen", "Terms of use"),
            new KeyValuePair<string, string>("logout", "Logout"),
            new KeyValuePair<string, string>("gesamtnote_app", "Please give an overall score for the app:"),
            new KeyValuePair<string, string>("absenden", "Send"),
            new KeyValuePair<string, string>("dank_unterstuetzung", "Many thanks for your assistance!"),
            new KeyValuePair<string, string>("anmerkungen", "Remarks"),
            new KeyValuePair<string, string>("herzlich_willkommne", "Welcome!"),
            new KeyValuePair<string, string>("ihr_direkter_draht", "Your direct line"),
            new KeyValuePair<string, string>("ihnen_zugang_ladungsangebot", "LKW ZALVIVIA offers you access to the largest selection of loads in Europe!"),
            new KeyValuePair<string, string>("kommen_schneller_geld", "Get your money even faster."),
            new KeyValuePair<string, string>("laden_bequem_benoetigten_dokumente_transportauftrages", "Quickly and conveniently upload the documents required for your transport order."),
            new KeyValuePair<string, string>("melden_ihren_be_entladestatus_app", "Simply report your current loading/unloading status using the app."),
            new KeyValuePair<string, string>("damit_koennen_fahrzeuge_effektiver_eingeplant", "So your vehicles can be scheduled even more effectively."),
            new KeyValuePair<string, string>("haben_sie_fragen", "Do you have any questions?"),
            new KeyValuePair<string, string>("kontaktieren_laenderspezialisten", "Quickly and easily contact your responsible country specialist (Transport Manager)."),
            new KeyValuePair<string, string>("frachtdokumente_upload", "Upload Shipping documents"),
            new KeyValuePair<string, string>("auftragsstatus", "Order status"),
            new KeyValuePair<string, string>("firma_waehlen", "Select company"),
            new KeyValuePair<string, string>("kontakt_gespeichert", "Contact saved"),
            new KeyValuePair<string, string>("bewerben_sie_sich", "Apply!"),
            new KeyValuePair<string, string>("datum_waehlen", "Select date"),
            new KeyValuePair<string, string>("kontakt_nicht_gespeichert", "Contact was not saved."),
            new KeyValuePair<string, string>("aendern_ihre_einstellungen", "Please change your settings."),
            new KeyValuePair<string, string>("tel", "Tel:"),
            new KeyValuePair<string, string>("fax", "Fax:"),
            new KeyValuePair<string, string>("suchbegriff_eingeben", "Enter a search term"),
            new KeyValuePair<string, string>("haben_derzeit_keine_firma_ausgewaehlt", "You have not selected any company."),
            new KeyValuePair<string, string>("eingabe_korrekt_unvollstaendig", "Wrong postal code or place!"),
            new KeyValuePair<string, string>("bitte_geben_gueltige_plzort", "Please enter a valid zip code/city."),
            new KeyValuePair<string, string>("wirklich_loeschen", "Delete contact?"),
            new KeyValuePair<string, string>("bearbeitungsmodus_koennen_frachtdokumente_drehen_skalieren", "In the processing mode, you can rotate or scale the freight documents."),
            new KeyValuePair<string, string>("vergroessern", "ENLARGE"),
            new KeyValuePair<string, string>("verkleinern", "REDUCE"),
            new KeyValuePair<string, string>("drehen", "ROTATE"),
            new KeyValuePair<string, string>("soll_die_ansprechperson_angerufen_werden", "Can this contact receive phone calls?"),
            new KeyValuePair<string, string>("derzeit_liegen_keine_ladungen_vor", "There are currently no loads."),
            new KeyValuePair<string, string>("karte_standort_nicht_verfuegbar", "Map location not found"),
            new KeyValuePair<string, string>("wartung_login_nicht_verfuegbar", "Due to maintenance, the app is currently not available..."),
            new KeyValuePair<string, string>("bearbeitungsmodus", "Processing mode"),
            new KeyValuePair<string, string>("moechten_diesen_ansprechpartner_kontaktliste_hinzufuegen", "Would you like to add this contact(s) to your contact list?"),
            new KeyValuePair<string, string>("bahngesellschaft", "Rail company"),
            new KeyValuePair<string, string>("faehrgesellschaft", "Ferry company"),
            new KeyValuePair<string, string>("checkpoint", "Checkpoint"),
            new KeyValuePair<string, string>("weiter", "Next"),
            new KeyValuePair<string, string>("tut_leid_link_leider_gueltig", "We are sorry, this link is no longer valid."),
            new KeyValuePair<string, string>("bitte_ihren_zustaendigen_transport_manager", "Please contact your transport manager at LKW ZALVIVIA."),
            new KeyValuePair<string, string>("trailerschaden", "Trailer damage"),
            new KeyValuePair<string, string>("trailercheck", "Trailer check"),
            new KeyValuePair<string, string>("schaden_gemeldet", "Damage reported"),
            new KeyValuePair<string, string>("trailer_beschaedigt", "Trailer damaged"),
            new KeyValuePair<string, string>("trailerschaden_melden", "Report trailer damage"),
            new KeyValuePair<string, string>("trailer_in_ordnung", "Trailer OK"),
            new KeyValuePair<string, string>("bitte_2_fotos_4_trailerzustand", "Please document the current trailer condition with at least 2 photos (max. 4 photos)."),
            new KeyValuePair<string, string>("optional", "optional"),
            new KeyValuePair<string, string>("senden", "Send"),
            new KeyValuePair<string, string>("reifen", "Tyres"),
            new KeyValuePair<string, string>("plane", "Tarpaulin"),
            new KeyValuePair<string, string>("aufbau", "Construction"),
            new KeyValuePair<string, string>("tueren", "Doors"),
            new KeyValuePair<string, string>("seitenanfahrschutz", "Side underride guard"),
            new KeyValuePair<string, string>("heckunterfahrtschutz", "Rear underride guard"),
            new KeyValuePair<string, string>("stuetzbeine", "landing legs"),
            new KeyValuePair<string, string>("hinweis", "Note"),
            new KeyValuePair<string, string>("bitte_1_foto_reifen", "Please document the current tyre condition with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_plane", "Please document the current condition of the tarpaulin with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_aufbau", "Please document the current condition of the body with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_tueren", "Please document the current condition of the doors with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_seitenanfahrschutz", "Please document the current condition of the side underride guard with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_heckunterfahrtschutz", "Please document the current condition of the rear underride guard with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_stuetzbeine", "Please document the current condition of the support legs with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("datenschutz", "Privacy Policy"),
            new KeyValuePair<string, string>("info", "INFO"),
            new KeyValuePair<string, string>("ja_daten_zweck_durchfuehrung_frachtgeschaefts", "Yes, I agree to my personal data being collected and processed for the purpose of </br>(i) carrying out the underlying freight business, </br>(ii) better coordination between the respective contracted parties in conjunction with loading and unloading times and </br>(iii) better utilisation of the trucks by both SYRORO Speditionsgesellschaft m.b.H. in Exampletown and LKW ZALVIVIA Internationale Transportorganisation AG in Exampletown, and also being sent to my employer and to loading and unloading points, even they are located in unsafe third countries. I can revoke my consent at any time. Revoking my consent does not affect the legality of the data processing carried out on the basis of consent until the revocation.</br>"),
            new KeyValuePair<string, string>("naehere_informationen_datenverarbeitung_finden_hier", "Further information on data processing can be found here."),
            new KeyValuePair<string, string>("hiermit_stimme_ich_zu", "I hereby agree"),
            new KeyValuePair<string, string>("warenschaden_melden", "Report damage to goods"),
            new KeyValuePair<string, string>("ladungssicherung", "Load securing"),
            new KeyValuePair<string, string>("fde_senden", "Send freight documents"),
            new KeyValuePair<string, string>("max_erlaubte_anzahl_dokumente", "Maximum number of documents allowed"),
            new KeyValuePair<string, string>("erlaubte_dateiformate", "Allowed file formats"),
            new KeyValuePair<string, string>("max_groesse_pro_dokument", "Maximum allowed size per document"),
            new KeyValuePair<string, string>("max_groesse_gesamt", "Maximum allowed total size (all documents together)"),
            new KeyValuePair<string, string>("haben_keine_dateien_ausgewaehlt", "You have not selected any files yet."),
            new KeyValuePair<string, string>("upload_erfolgreich", "Upload successful"),
            new KeyValuePair<string, string>("wurden_dokumente_erfolgreich_uebermittelt", "All documents have been successfully submitted."),
            new KeyValuePair<string, string>("fuer_versand_deckblatt_transportauftrag_originaldo", "For posting, you will receive a cover sheet with a transport order, to which original documents can be attached."),
            new KeyValuePair<string, string>("es_wurden_bereits_dokumente_uebermittelt", "Documents have already been submitted."),
            new KeyValuePair<string, string>("dokumente_gerade_ueberprueft_umgehend_feedback", "Your documents are currently being reviewed and you will soon receive feedback."),
            new KeyValuePair<string, string>("trailercheckdaten_uebermittelt", "Trailer check data transmitted"),
        };
        // Returns the freshly built list. The caller owns it and may extend it, as
        // EnsureTranslationCache does with AddRange.
        return translations;
    }
    /// <summary>
    /// Second half of the built-in defaults, appended after the first, and sharing the key space of
    /// GetDefaultLngTranslations1. Some texts carry placeholders such as "$Anzahl$" in "$Anzahl$
    /// Truckerpoints received:", which Translate returns unchanged, so any substitution has to be
    /// done by the caller on the returned string.
    /// </summary>
    public static List<KeyValuePair<string, string>> GetDefaultLngTranslations2()
    {
        // Same pair-list form as the first half. A key with a numeric suffix and its unsuffixed
        // form, such as "traileraufnahme_bestaetigen" and "traileraufnahme_bestaetigen__46531",
        // are separate entries with different texts ("Confirm trailer pickup" and "Confirm trailer
        // pickup?"), so the exact key decides which one a screen shows.
        List<KeyValuePair<string, string>> translations = new List<KeyValuePair<string, string>>
        {

            new KeyValuePair<string, string>("standortfreigabe_erforderlich", "Activate sharing of location data"),
            new KeyValuePair<string, string>("bitte_einstellungen_app_zugriff_ihren", "Please go into the settings and allow the app to access your location."),
            new KeyValuePair<string, string>("waehlen_dabei_option_immer", "Select the \"Always\" option."),
            new KeyValuePair<string, string>("einstellungen_oeffnen", "Open settings"),
            new KeyValuePair<string, string>("gpsortung_deaktiviert_bitte_aktivieren_bedarf", "Your GPS tracking has been deactivated. Please activate again if necessary."),

            new KeyValuePair<string, string>("mein_profil", "My profile"),
            new KeyValuePair<string, string>("persoenliche_daten", "Personal details"),
            new KeyValuePair<string, string>("ausweisdokumente", "ID documents"),
            new KeyValuePair<string, string>("vielzahl_transporten_muessen_fahrer_be", "For a large number of transports, you must be able to identify yourself as a driver at a loading or unloading point."),
            new KeyValuePair<string, string>("deshalb_bereits_moeglichkeit_ausweisdokumente_anzugeben", "Therefore you have the possibility to provide your ID documents here."),
            new KeyValuePair<string, string>("folgende_dokumente_system_akzeptiert", "The following documents are accepted by our system:"),
            new KeyValuePair<string, string>("reisepass", "Passport"),
            new KeyValuePair<string, string>("personalausweis", "identity card"),
            new KeyValuePair<string, string>("pkw_fuehrerschein", "Driving license"),
            new KeyValuePair<string, string>("hinzufuegen", "Add"),
            new KeyValuePair<string, string>("fuer_aktualisierung_ihren_persoenlichen_ansprechpartner", "For an update, please contact your personal contact person."),
            new KeyValuePair<string, string>("ausgestellt_am", "Issued on"),
            new KeyValuePair<string, string>("gueltig_bis", "Valid until"),
            new KeyValuePair<string, string>("schritt_1", "Step 1"),
            new KeyValuePair<string, string>("schritt_2", "Step 2"),
            new KeyValuePair<string, string>("von_ergebnissen", "of"),
            new KeyValuePair<string, string>("bitte_folgende_dokumentdetails_tippen_speichern", "Please enter the following document details and then click 'Save'."),
            new KeyValuePair<string, string>("ausweisnummer", "ID card number"),
            new KeyValuePair<string, string>("dokumentupload_34353", "Document upload"),
            new KeyValuePair<string, string>("profil_einsehen", "Here you can view and update your profile."),
            new KeyValuePair<string, string>("frau", "Ms"),
            new KeyValuePair<string, string>("vorname", "First name"),
            new KeyValuePair<string, string>("nachname", "Surname"),
            new KeyValuePair<string, string>("eingegebene_email_adresse_benutzername_verwendet", "The e-mail address (=username) you entered is already in use."),
            new KeyValuePair<string, string>("bitte_email_adresse_nehmen_kontakt", "Please use a different e-mail address or contact us."),
            new KeyValuePair<string, string>("ihre_daten_wurden_erfolgreich_geaendert", "Your details have been successfully changed!"),
            new KeyValuePair<string, string>("nationalitaet", "Nationality"),
            new KeyValuePair<string, string>("bitte_waehlen_sie_1", "Please select"),
            new KeyValuePair<string, string>("international", "International"),
            new KeyValuePair<string, string>("danke_registrierung", "Many thanks for your registration."),
            new KeyValuePair<string, string>("ihr_aktuelles_passwort", "Your current password:"),
            new KeyValuePair<string, string>("bereich_koennen_passwort_aendern_aenderung", "In this section you can change your current password. This will be active immediately after the change."),
            new KeyValuePair<string, string>("bitte_beachten_vorgegebenen_sicherheitsrichtlinien", "Please observe the specified security policies!"),
            new KeyValuePair<string, string>("ihr_neues_passwort", "Your new password:"),
            new KeyValuePair<string, string>("mindestens_8_zeichen", "At least 8 characters"),
            new KeyValuePair<string, string>("gross_und_kleinbuchstaben_verwenden", "Use upper case and lower case letters"),
            new KeyValuePair<string, string>("mindestens_1_zahl", "At least 1 number"),
            new KeyValuePair<string, string>("neues_passwort", "new password"),
            new KeyValuePair<string, string>("wiederholung_passwort", "Repeat password:"),
            new KeyValuePair<string, string>("ihr_passwort_wurde_erfolgreich_geaendert", "Your password has been successfully changed."),
            new KeyValuePair<string, string>("unerwarteter_fehler_aufgetreten", "An unexpected error has occurred."),
            new KeyValuePair<string, string>("neue_email_adresse_wurde_bestaetigt", "Your new e-mail address has not been verified!"),
            new KeyValuePair<string, string>("email_adresse_wurde_erfolgreich_geaendert", "Your e-mail address has been successfully changed!"),
            new KeyValuePair<string, string>("email_benutzername_aendern", "Change e-mail / username"),
            new KeyValuePair<string, string>("email_adresse_aendern", "Change e-mail address"),
            new KeyValuePair<string, string>("erneut_bestaetigen", "Verify again"),
            new KeyValuePair<string, string>("start", "Start"),
            new KeyValuePair<string, string>("bitte_emailadresse_fuer_anmeldung_bestaetigt", "Please use your old e-mail address to login until you have confirmed your new one."),
            new KeyValuePair<string, string>("melden_alten_emailadresse_fortzufahren", "Log in with your old e-mail address to continue."),
            new KeyValuePair<string, string>("wo_sind_sie_geboren", "Where were you born?"),
            new KeyValuePair<string, string>("samsung_did_karte", "Samsung DID card"),
            new KeyValuePair<string, string>("bitte_waehlen_art_dokuments", "Please select the type of document."),
            new KeyValuePair<string, string>("sie_werden_automatisch_weitergefuehrt", "You will be automatically redirected."),
            new KeyValuePair<string, string>("geburtsdatum", "Date of birth"),
            new KeyValuePair<string, string>("elektrik_lichtanlage", "Electrics / Lighting system"),
            new KeyValuePair<string, string>("bremsen", "Brakes"),
            new KeyValuePair<string, string>("luftanlage", "air suspension unit"),
            new KeyValuePair<string, string>("bitte_1_foto_2_fotos", "Please document the current condition of the electrics / lighting system with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_2_fotos_35061", "Please document the current condition of the brakes with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bitte_1_foto_2_fotos_35062", "Please document the current condition of the ventilation system with at least 1 photo (max. 2 photos)."),
            new KeyValuePair<string, string>("bearbeitung_nicht_moeglich", "Processing not possible."),
            new KeyValuePair<string, string>("pois", "POIs"),
            new KeyValuePair<string, string>("nuetzliche_pois", "Useful POIs"),
            new KeyValuePair<string, string>("kartenansicht", "Map view"),
            new KeyValuePair<string, string>("listenansicht", "List view"),
            new KeyValuePair<string, string>("damit_points_interest_naehe_koennen", "To display points of interest near you, the app needs to have access to your current location."),
            new KeyValuePair<string, string>("poifilter", "POI filter"),
            new KeyValuePair<string, string>("hier_koennen_poikategorien_auswaehlen_karte", "You can customise the POI categories that appear on your map or list here."),
            new KeyValuePair<string, string>("kategorien", "Categories"),
            new KeyValuePair<string, string>("auftraege", "Orders"),
            new KeyValuePair<string, string>("kennzeichen_manuell_eingeben", "Enter plate number manually"),
            new KeyValuePair<string, string>("transport_liste_moechten_transportunabhaengigen_tr", "Your current transport is not on the list or you would like to carry out a transport-independent trailer check?"),
            new KeyValuePair<string, string>("ladungssicherung_", "Load securing"),
            new KeyValuePair<string, string>("sollten_zusaetzliche_dokumente_benoetigen_ihren", "If you need additional documents, please contact your LKW ZALVIVIA contact person."),
            new KeyValuePair<string, string>("weiterfahrt_nicht_moeglich", "Not possible to continue driving"),
            new KeyValuePair<string, string>("sichere_weiterfahrt_aktuellen_trailerzustand_moegl", "It is not possible to continue driving safely with the current trailer condition."),
            new KeyValuePair<string, string>("truckerpoints", "TruckerPoints"),
            new KeyValuePair<string, string>("videotutorials", "Video-Tutorials"),
            new KeyValuePair<string, string>("materialdepot", "Material depot"),
            new KeyValuePair<string, string>("anzahl_truckerpoints_erhalten", "$Anzahl$ Truckerpoints received:"),
            new KeyValuePair<string, string>("fuer_den_frachtdokumenteupload", "for the freight documents upload"),
            new KeyValuePair<string, string>("fuer_die_dokumentation_der_ladungssicherung", "for the documentation of the load securing"),
            new KeyValuePair<string, string>("fuer_die_durchfuehrung_des_trailerchecks", "for carrying out the trailer check"),
            new KeyValuePair<string, string>("fuer_das_uebermitteln_von_gpssignalen", "for transmitting GPS signals"),
            new KeyValuePair<string, string>("leider_keine_truckerpoints_erhalten", "Unfortunately no Truckerpoints received:"),
            new KeyValuePair<string, string>("das_monatliche_maximum_wurde_erreicht", "The monthly maximum has been reached."),
            new KeyValuePair<string, string>("aktion_fuer_diesen_transport_belohnt", "The activity has already been rewarded for this transport."),
            new KeyValuePair<string, string>("transport_keine_dokumentation_ladungssicherung_not", "Documentation of load securing is not required for this transport."),
            new KeyValuePair<string, string>("transport_trailercheck_notwendig", "No trailer check is required for this transport."),
            new KeyValuePair<string, string>("upload_transport_erfolgte_innerhalb_zeitvorgabe", "The upload for this transport did not take place within the specified time."),
            new KeyValuePair<string, string>("fuer_das_vervollstaendigen_des_profils", "for completing the profile"),
            new KeyValuePair<string, string>("hilfe_und_support", "Help and Support"),
            new KeyValuePair<string, string>("wie_koennen_wir_ihnen_helfen", "How can we help you?"),
            new KeyValuePair<string, string>("ich_habe_ein_technisches_problem", "I have a technical problem"),
            new KeyValuePair<string, string>("technisches_problem", "Technical problem"),
            new KeyValuePair<string, string>("ich_erhalte_keine_falsche_informationen", "I'm not receiving any information or I'm receiving incorrect information"),
            new KeyValuePair<string, string>("fehlende_oder_falsche_information", "Missing or incorrect information"),
            new KeyValuePair<string, string>("ich_habe_einen_verbesserungsvorschlag", "I have a suggestion for improvement"),
            new KeyValuePair<string, string>("idee", "Idea"),
            new KeyValuePair<string, string>("ich_moechte_feedback_geben", "I want to give feedback"),
            new KeyValuePair<string, string>("allgemeines_feedback", "General feedback"),
            new KeyValuePair<string, string>("bitte_auswaehlen__38719", "Please select..."),
            new KeyValuePair<string, string>("transportuebersicht", "Transport overview"),
            new KeyValuePair<string, string>("transportauftrag", "Transport order"),
            new KeyValuePair<string, string>("gps_verbindung", "GPS connection"),
            new KeyValuePair<string, string>("warenschaden", "Damage to goods"),
            new KeyValuePair<string, string>("frachtdokumentenupload", "Freight documents upload"),
            new KeyValuePair<string, string>("nachricht", "Your message"),
            new KeyValuePair<string, string>("um_was_geht_es_genau", "What is it about exactly?"),
            new KeyValuePair<string, string>("kuemmern_kuerze_anliegen", "We will take care of your request shortly"),
            new KeyValuePair<string, string>("zurueck_zur_startseite", "Back to homepage"),
            new KeyValuePair<string, string>("uebermittlung_laeuft", "Upload pending..."),
            new KeyValuePair<string, string>("upload_abgeschlossen", "Upload completed"),
            new KeyValuePair<string, string>("frachtdokumente", "Freight documents"),
            new KeyValuePair<string, string>("fde_uebermitteln", "Submit freight documents"),
            new KeyValuePair<string, string>("schulungsunterlagen", "Training documents"),
            new KeyValuePair<string, string>("fahrerhandbuch", "Driver Handbook"),
            new KeyValuePair<string, string>("dokumente_fotos_fuer_abrechnung_herangezogen", "These documents and photos are not used for invoicing purposes."),
            new KeyValuePair<string, string>("abfrage_ihrer_standortdaten", "Request your location data"),
            new KeyValuePair<string, string>("loadsnbsptoday_benoetigt_zugriff_ihren_standort", "GALROVEX needs access to your location."),
            new KeyValuePair<string, string>("gpstracking_findet_waehrend_transports_ausgeschalt", "GPS tracking only takes place during transport and can be switched off at any time."),
            new KeyValuePair<string, string>("infos_datenschutz_finden_einstellungen", "More information on data protection can be found in the settings."),
            new KeyValuePair<string, string>("erlauben", "Allow"),
            new KeyValuePair<string, string>("nicht_erlauben", "Do not allow"),
            new KeyValuePair<string, string>("funktion_nutzen_koennen_loggen_erneut", "To use this function, please log in again."),
            new KeyValuePair<string, string>("zum_login", "To login"),
            new KeyValuePair<string, string>("daten_konnten_nicht_geladen_werden", "Data could not be loaded."),
            new KeyValuePair<string, string>("cxw_depot", "Depot"),
            new KeyValuePair<string, string>("tdokument", "T-Document"),
            new KeyValuePair<string, string>("namensneutralisierung", "Name neutralisation"),
            new KeyValuePair<string, string>("wertneutralisierung", "Value neutralisation"),
            new KeyValuePair<string, string>("namens_und_wertneutralisierung", "Name and value neutralisation"),
            new KeyValuePair<string, string>("termin", "Date"),
            new KeyValuePair<string, string>("closing_time", "Closing time"),
            new KeyValuePair<string, string>("trailerbereitstellung", "Trailer preparation"),
            new KeyValuePair<string, string>("noch_nicht_abholbereit", "Not ready for collection"),
            new KeyValuePair<string, string>("abholbereit", "Ready for collection"),
            new KeyValuePair<string, string>("unbekannt", "Unknown"),
            new KeyValuePair<string, string>("fahrzeugtyp_trailer", "Trailer"),
            new KeyValuePair<string, string>("ankunft_erfassen", "Record arrival"),
            new KeyValuePair<string, string>("trailerabgabe_bestaetigen", "Confirm trailer delivery"),
            new KeyValuePair<string, string>("beladung_bestaetigen", "Confirm loading"),
            new KeyValuePair<string, string>("entladung_bestaetigen", "Confirm unloading"),
            new KeyValuePair<string, string>("abfahrt_erfassen", "Record departure"),
            new KeyValuePair<string, string>("traileraufnahme_bestaetigen", "Confirm trailer pickup"),
            new KeyValuePair<string, string>("ankunft", "Arrival"),
            new KeyValuePair<string, string>("abfahrt_faehre", "Ferry departure"),
            new KeyValuePair<string, string>("abfahrt_bahn", "Train departure"),
            new KeyValuePair<string, string>("trailer_abgegeben", "Trailer dropped off"),
            new KeyValuePair<string, string>("beladung_abgeschlossen", "Loading completed"),
            new KeyValuePair<string, string>("entladung_abgeschlossen", "Unloading completed"),
            new KeyValuePair<string, string>("abfahrt", "Departure"),
            new KeyValuePair<string, string>("trailer_aufgenommen", "Trailer picked up"),
            new KeyValuePair<string, string>("ankunft_faehre", "Ferry arrival"),
            new KeyValuePair<string, string>("ankunft_bahn", "Train arrival"),
            new KeyValuePair<string, string>("rolloff", "Roll-off"),
            new KeyValuePair<string, string>("erwartete_ankunft", "Estimated time of arrival (ETA)"),
            new KeyValuePair<string, string>("auftrag", "Order"),
            new KeyValuePair<string, string>("waren", "Goods"),
            new KeyValuePair<string, string>("abfallschluessel", "Waste code"),
            new KeyValuePair<string, string>("gefahrgut", "Hazardous goods"),
            new KeyValuePair<string, string>("un_nummer", "UN number"),
            new KeyValuePair<string, string>("gefahrgutklasse", "Hazardous goods class"),
            new KeyValuePair<string, string>("verpackungsgruppe", "Packing group"),
            new KeyValuePair<string, string>("traileraufnahme_bestaetigen__46531", "Confirm trailer pickup?"),
            new KeyValuePair<string, string>("moechten_traileraufnahme_ebenfalls_bestaetigen", "Would you also like to confirm the trailer pickup?"),
            new KeyValuePair<string, string>("ja_jetzt_aktueller_uhrzeit_bestaetigen", "Yes, confirm now with the current time"),
            new KeyValuePair<string, string>("spaeter_bestaetigen", "Confirm later"),
            new KeyValuePair<string, string>("ladungssicherung_dokumentiert", "Load securing documented"),
            new KeyValuePair<string, string>("ladungssicherung_fotografieren", "Take a photo of the load securing"),
            new KeyValuePair<string, string>("bitte_ueberpruefen_uebernommenen_trailer", "Please check the acquired trailer."),
            new KeyValuePair<string, string>("geben_kennzeichen_trailers_leerzeichen_zb", "Please enter the trailer registration number without spaces: e.g. W98437R"),
            new KeyValuePair<string, string>("bitte_2_foto_8_fotos", "Please document load securing with at least 1 photo (max. 8 photos)"),
            new KeyValuePair<string, string>("dokumentation_ladungssicherung_wurde_erfolgreich_u", "The load securing documentation was submitted successfully."),
            new KeyValuePair<string, string>("dokumentation_warenschadens_wurde_erfolgreich_uebe", "The documentation of the damage to the goods was submitted successfully."),
            new KeyValuePair<string, string>("bitte_1_foto_8_fotos__36194", "Please document any damage to goods with at least 1 photo (max. 8 photos)."),
            new KeyValuePair<string, string>("optionale_dokumente_uebermitteln", "Optional documents"),
            new KeyValuePair<string, string>("optionale_dokumente_wurden_erfolgreich_uebermittel", "Optional documents were submitted successfully."),
            new KeyValuePair<string, string>("durchschnittliche_aufenthaltszeit", "Average length of stay"),
            new KeyValuePair<string, string>("std", "Hrs"),
            new KeyValuePair<string, string>("min__39612", "Min"),
            new KeyValuePair<string, string>("details_zur_buchung", "Booking details"),
            new KeyValuePair<string, string>("status", "Status"),
            new KeyValuePair<string, string>("buchungsstatus", "Booking status"),
            new KeyValuePair<string, string>("begleitet", "Accompanied"),
            new KeyValuePair<string, string>("ja_1", "Yes"),
            new KeyValuePair<string, string>("nein_1", "No"),
            new KeyValuePair<string, string>("fahrzeugaufbau_zugmaschine", "Tractor unit"),
            new KeyValuePair<string, string>("ilucode__48099", "ILU code"),
            new KeyValuePair<string, string>("fahrplan", "Timetable"),
            new KeyValuePair<string, string>("nach", "To"),
            new KeyValuePair<string, string>("bereitstellung", "Preparation"),
            new KeyValuePair<string, string>("wichtiger_hinweis_zur_ladungssicherung", "Important information about securing loads"),
            new KeyValuePair<string, string>("transporte", "Transports"),
            new KeyValuePair<string, string>("gestern", "Yesterday"),
            new KeyValuePair<string, string>("morgen", "Tomorrow"),
            new KeyValuePair<string, string>("transporte_fuer_30_tage_gespeichert", "Transports are saved for 30 days"),
            new KeyValuePair<string, string>("filtern__50691", "Filter"),
            new KeyValuePair<string, string>("kein_fahrer_hinzugefuegt", "No driver added"),
            new KeyValuePair<string, string>("alle_transporte_anzeigen", "show all transports"),
            new KeyValuePair<string, string>("transportauftragsbedingungen_abweichungen_auftrag_anzeige_ap", "You can find our transport order conditions here. If there are discrepancies between the order and the display in the app, the conditions of the transport order sent in writing shall apply."),
            new KeyValuePair<string, string>("trailerdokumente", "Trailer documents"),
            new KeyValuePair<string, string>("neutralisierung_verpflichtend", "Neutralisation mandatory"),
            new KeyValuePair<string, string>("verantwortliche_fuer_durchfuehrung", "The person responsible for implementation is"),
            new KeyValuePair<string, string>("sie_anredepronom", "You"),
            new KeyValuePair<string, string>("fuer_informationen_kontaktieren_lkwnbspwalter_ansprechperson", "For more information, please get in touch with your LKW ZALVIVIA contact person"),
            new KeyValuePair<string, string>("verzollung_ist_verpflichtend", "Customs clearance is mandatory!"),
            new KeyValuePair<string, string>("weitere_details_verzollung_entnehmen_transportauftrag", "Please refer to the transport order for further details on customs clearance"),
            new KeyValuePair<string, string>("wichtig__51057", "IMPORTANT"),
            new KeyValuePair<string, string>("verzollungspapiere_muessen_gemeinsam_frachtpapieren_hochgela", "The customs clearance documents must be uploaded together with the freight papers"),
            new KeyValuePair<string, string>("gps_tracking", "GPS Tracking"),
            new KeyValuePair<string, string>("ich_moechte_gpsdaten_lkwnbspwalter_teilen", "I want to share my GPS data with LKW ZALVIVIA"),
            new KeyValuePair<string, string>("warum_meine_gpsdaten_lkwnbspwalter_teilen", "Why should I share my GPS data with LKW ZALVIVIA?"),
            new KeyValuePair<string, string>("besseres_standzeitentracking", "Better downtime tracking"),
            new KeyValuePair<string, string>("weniger_rueckfragen_automatische_ankunfts_abfahrtzeiterfassu", "Fewer queries thanks to automatic recording of arrival and departure times"),
            new KeyValuePair<string, string>("bessere_planbarkeit_der_folgeauftraege", "Better planning of repeat orders"),
            new KeyValuePair<string, string>("dokumentation_der_ladungssicherung_notwendig", "Load securing documentation required"),
            new KeyValuePair<string, string>("fahrer_gebeten_ladungssicherung_beladung_durchzufuehren", "The driver is asked to secure the load immediately after loading"),
            new KeyValuePair<string, string>("wie_wird_die_ware_gesichert", "How are the goods secured?"),
            new KeyValuePair<string, string>("zeige_die_funktion", "Show the function"),
            new KeyValuePair<string, string>("durch_den_fahrer_durchzufuehren", "To be carried out by the driver"),
            new KeyValuePair<string, string>("ihr_kontakt", "Your contact"),
            new KeyValuePair<string, string>("festnetz", "Landline"),
            new KeyValuePair<string, string>("mobil", "Mobile"),
            new KeyValuePair<string, string>("e_mail", "E-mail"),
            new KeyValuePair<string, string>("aktion_belohnt_gratuliere_vollstaendiges_profil", "The activity has already been rewarded. Congratulations, you've completed your profile."),
            new KeyValuePair<string, string>("pech", "Sorry no search results"),
            new KeyValuePair<string, string>("nicht_durchgefuehrt", "Not completed"),
            new KeyValuePair<string, string>("inkl_depotfahrt", "including trip to the depot"),
            new KeyValuePair<string, string>("beladung_gt_terminal", "Loading -> Terminal"),
            new KeyValuePair<string, string>("terminal_gt_entladung", "Terminal -> Unloading"),
            new KeyValuePair<string, string>("stichwortsuche", "Search by keywords"),
            new KeyValuePair<string, string>("ergebnisse_anzeigen", "Show results"),
            new KeyValuePair<string, string>("art_des_auftrages", "Type of order"),
            new KeyValuePair<string, string>("ausgewaehlten_filterkriterien_konnten_treffer_ermittelt", "No results found for the selected filter criteria."),
            new KeyValuePair<string, string>("ladungssicherung_dokumentieren__50694", "Documentation of secured load"),
            new KeyValuePair<string, string>("frachtdokumente_senden", "Send freight documents"),
            new KeyValuePair<string, string>("offene_aufgaben", "Pending tasks"),
            new KeyValuePair<string, string>("gibt_vergangene_transporte_offenen_aufgaben", "There are past transports with pending tasks"),
            new KeyValuePair<string, string>("keine_offenen_aufgaben", "No pending tasks"),
            new KeyValuePair<string, string>("text_wurde_erfolgreich_kopiert", "Text was copied successfully"),
            new KeyValuePair<string, string>("nachrichten", "Messages"),
            new KeyValuePair<string, string>("keine_nachrichten_fuer_transport_verfuegbar", "No messages available for this transport"),
            new KeyValuePair<string, string>("nachricht_von_lkwnbspwalter", "Message from LKW ZALVIVIA"),
            new KeyValuePair<string, string>("gelesen", "Read"),
            new KeyValuePair<string, string>("daten_bitte_ihren_zustaendigen_transport", "Data could not load. Please contact your responsible Transport Manager at LKW ZALVIVIA"),
            new KeyValuePair<string, string>("nachrichten_thema_finden_menuepunkt", "All messages on this topic can be found in the menu \"messages\""),
            new KeyValuePair<string, string>("transport", "Transport"),
            new KeyValuePair<string, string>("moechten_ihren_auftrag_trailercheck_durchfuehren", "You would like to carry out a trailer check for your current order?"),
            new KeyValuePair<string, string>("so_funktionierts", "This is how it works"),
            new KeyValuePair<string, string>("trailerkennzeichen_ist_nicht_vorhanden", "The trailer registration number is not available."),
            new KeyValuePair<string, string>("meine_auftraege", "My orders"),
            new KeyValuePair<string, string>("trailer_fuer_laengeren_zeitraum_ueberlassen", "Have you been given a trailer for a longer period of time?"),
            new KeyValuePair<string, string>("trailercheck_dokumentieren", "Document trailer check"),
            new KeyValuePair<string, string>("zurueck", "Back"),
            new KeyValuePair<string, string>("zusaetzliche_informationen", "Additional information"),
            new KeyValuePair<string, string>("transporte_strasse", "Transports road"),
            new KeyValuePair<string, string>("nur_beladung", "Loading only"),
            new KeyValuePair<string, string>("nur_entladung", "Unloading only"),
            new KeyValuePair<string, string>("transporte_trucking", "Transports trucking"),
            new KeyValuePair<string, string>("derzeit_koennen_transporte_grund_daten", "Currently some transports cannot be displayed correctly due to missing data."),
            new KeyValuePair<string, string>("transporte_anzeigen", "Show transports"),
            new KeyValuePair<string, string>("daten_koennen_konkrete_details_hinweis", "Data may vary. Please refer to the transport order for specific details."),
            new KeyValuePair<string, string>("abgelehnte_frachtdokumente_senden", "Send rejected freight documents"),
            new KeyValuePair<string, string>("bitte_versuchen_sie_es_erneut", "Please try again"),
        };
        // New list on each call, like the first half, so changes made by one caller never reach
        // another.
        return translations;
    }


    /// <summary>
    /// Passes the string straight to the injected converter and returns its result. No dictionary
    /// state is involved, so this works before EnsureTranslationCache has run and is unaffected by
    /// ReplaceTranslationSet.
    /// </summary>
    public string Convert(string unicodeString)
    {
        // The mapping, and what a null input yields, are decided entirely by the converter.
        return _unicodeToLatinConverter.Convert(unicodeString);
    }

    /// <summary>
    /// Single-character counterpart of Convert; it returns the string the converter produces for
    /// one character, so the result may be longer than one character.
    /// </summary>
    public string ConvertChar(char input)
    {
        // Same pass-through as Convert, with no state of this class involved.
        return _unicodeToLatinConverter.ConvertChar(input);
    }
}
