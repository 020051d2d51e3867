/*
 * Holds the keys the mobile app passes to its translation lookup: each public member pairs an
 * English C# name with a lowercase, underscore-separated key string. The class has no methods and
 * no behaviour, only string members, and every member except Delete is a compile-time constant.
 * Because constants are copied into each caller's compiled code, changing a value only reaches
 * another assembly once that assembly is rebuilt. The section comments split the keys into groups
 * by screen or feature, and a key for a given topic may sit in more than one group.
 */
namespace GalroVex.Mobile.App.Helpers
{
    /// <summary>
    /// Being static, the class has no instances. Callers read members as TranslationKeys.Name, and
    /// a const member can also serve as a switch case label or an attribute argument because its
    /// value is fixed at compile time.
    /// </summary>
    public static class TranslationKeys
    {
        /// <summary>
        /// The member name and its key often differ in wording, as most members below show. To find
        /// which entry a screen shows, search for the key value rather than for the member name.
        /// </summary>
        public const string Login = "login";
        /// <summary>
        /// Keys are written in lowercase with underscores between the words. The key must match the
        /// stored entry character for character, so a new member needs a value copied from the
        /// entry, not one typed from its meaning.
        /// </summary>
        public const string EmailAddress = "e_mail_adresse";
        public const string Password = "passwort";
        public const string OtherLanguages = "andere_sprachen";
        public const string ForgottenPassword = "login_vergessen";
        public const string GuidedTour = "guided_tour";
        public const string Contact = "kontakt";
        /// <summary>
        /// Attention and AttentionUppercase are separate members with separate values. The second
        /// one is not derived from the first at run time, and its value is lowercase even though
        /// its name is not.
        /// </summary>
        public const string Attention = "achtung";
        /// <summary>
        /// Maintenance keys are not kept together. MaintenanceInfo and MaintenanceAppNotAvailable
        /// appear much further down, so search the whole class before adding a key that may already
        /// exist under another name.
        /// </summary>
        public const string NoteMaintenancePeriod = "wartung_bestimmter_zeitraum_nicht_verfuegbar";
        public const string NoteMaintenanceEnd = "ende_wartungsarbeiten";
        public const string Cancel = "abbrechen";
        public const string Accept = "akzeptieren";
        public const string Synchronizing = "synchronisation_laeuft";
        public const string PleaseBePatient = "bitte_moment_geduld";
        public const string AttentionUppercase = "achtung_gross";
        public const string OrderOverview = "auftragsuebersicht";
        public const string FindYourTransport = "finden_beauftragte_durchgefuehrte_transporte";
        public const string CompleteInvoicingFewClicks = "erledigen_abrechnung_wenigen_klicks";
        /// <summary>
        /// The digits are part of the key text itself. Nothing in this class inserts a number into
        /// it, and changing the digits would produce a different key, not a different count.
        /// </summary>
        public const string AvailableLanguagesNumber = "kostenlos_in_27_sprachen_verfuegbar";
        public const string SelectLanguage = "bitte_sprache_waehlen";
        public const string Settings = "einstellungen";
        public const string Save = "speichern";
        public const string Version = "version";
        public const string Connection = "verbindung";
        public const string NewVersionAvailable = "neue_app_version_verfuegbar";
        /// <summary>
        /// This value is matched exactly as it is written. Changing any letter, even one that looks
        /// like a typing slip, would point the member at a different entry.
        /// </summary>
        public const string GetNewVersionAtStore = "bitte_app_store_intallieren_version";
        public const string MessageServiceUnavailable = "service_fehler_internetverbindung_ueberpruefen";
        public const string Ok = "ok";
        public const string LocationServices = "ortungsdienste";
        /// <summary>
        /// ErrorTitle holds a key that starts with the same word as Login's key. The two are still
        /// distinct values, so they can be translated independently.
        /// </summary>
        public const string ErrorTitle = "login_fehler";
        public const string Of = "von";
        public const string MaintenanceInfo = "wartungsarbeiten";
        public const string ImportantNote = "wichtiger_hinweis";
        public const string UnknownError = "unbekannter_fehler";
        public const string CheckLoginDetails = "bitte_ueberpruefen_zugangsdaten_schreibweise_gross";
        public const string ProblemPersistanceMessage = "sollte_problem_ihren_persoenlichen_ansprechpartner";
        public const string Dashboard = "dashboard";
        public const string ContactPerson = "ansprechpartner";
        public const string GiveFeedback = "feedback_geben";
        public const string Close = "schliessen";
        public const string Keyword = "stichwort";
        public const string CheckSearchTerm = "bitte_verfeinern_sie_ihre_suche_od_anderen_suchbegriff";
        public const string All = "alle";
        public const string Today = "heute";
        /// <summary>
        /// Mister and Ms (in the profile group) are separate keys far apart in the class. Code that
        /// chooses a form of address must reference each member by name.
        /// </summary>
        public const string Mister = "herr";
        public const string LoadingPoint = "beladestelle";
        public const string ExportClearance = "exportverzollung";
        public const string ImportCustomsClearance = "importverzollung";
        public const string OffloadingPoint = "entladestelle";
        public const string TermsOfDelivery = "transportauftragsbedingungen_app";
        /// <summary>
        /// As with the other keys, the spelling here must match the stored entry. Renaming the
        /// member is safe, but changing the value is not, unless the entry changes with it.
        /// </summary>
        public const string OrderNumber = "ordrenummer";
        public const string Quantity = "menge";
        public const string DepartureTerminal = "abgangsterminal";
        public const string ArrivalTerminal = "empfangsterminal";
        public const string PickUpCode = "abholcode";
        public const string TicketNumber = "ticketnummer";
        public const string Weight = "gewicht";
        /// <summary>
        /// Open, InProgress, Rejected and DocumentsCheckedAndInOrder sit together, but this class
        /// holds no mapping from a status to one of these keys. Whatever picks one of them does so
        /// outside this class.
        /// </summary>
        public const string Open = "offen";
        public const string SelectImageSource = "bildquelle_auswaehlen";
        /// <summary>
        /// Upload is distinct from the other upload-related keys further down, such as
        /// UploadShippingDocuments and UploadSuccessful. Each has its own value and its own entry.
        /// </summary>
        public const string Upload = "upload_neu";
        public const string ServiceErrorTryAgain = "service_fehler_bitte_erneut";
        public const string InProgress = "in_bearbeitung";
        public const string Rejected = "abgelehnt";
        public const string DocumentsCheckedAndInOrder = "dokumente_geprueft_in_ordnung";
        public const string MaxFilesNumberReached = "maximale_dokumentenanzahl_ueberschritten";
        public const string NoFilesToUpload = "keine_hochzuladenden_dateien";
        /// <summary>
        /// Sorry and SorryNoSearchResults, near the end, are unrelated values. The shorter name is
        /// not a prefix of the longer key.
        /// </summary>
        public const string Sorry = "entschuldigung";
        public const string Camera = "kamera";
        public const string ChooseAction = "aktion_waehlen";
        public const string Crop = "zuschneiden";
        public const string Gallery = "gallerie";
        public const string Search = "suche";
        public const string Contacts = "kontakte";
        public const string FromCountry = "von_land";
        public const string ToCountry = "nach_land";
        public const string SelectCountry = "land_waehlen";
        public const string EnterPostCode = "plz_angeben";
        public const string SearchForContactPerson = "ansprechpartner_suchen";
        public const string ErrorFillRedFields = "bitte_fuellen_rot_markierten_felder";
        public const string LastUsed = "zuletzt_verwendet";
        public const string AllAvailableCountries = "alle_verfuegbaren_laender";
        public const string Result = "suchergebnis";
        public const string NoResultsTitle = "suche_kein_ergebnis";
        /// <summary>
        /// DeleteContactFromList and DeleteContactPartner, further down, are two different keys for
        /// deleting a contact. Swapping one for the other shows a different text, so keep the
        /// member the screen already uses.
        /// </summary>
        public const string DeleteContactFromList = "moechten_diesen_ansprechpartner_wirklich_loeschen";
        public const string NoContactsYet = "aktuell_wurden_keine_ansprechpartner_hinzugefuegt";
        public const string SearchAndAddContact = "suchen_ansprechpartner_fuegen_kontakt_liste";
        public const string Language = "sprache";
        public const string UserSettings = "user_einstellungen";
        public const string Miscellaneous = "sonstiges";
        public const string TermsOfUse = "nutzungsbedingungen";
        public const string Logout = "logout";
        public const string YourOverallAssessment = "gesamtnote_app";
        /// <summary>
        /// SendOff and Send are adjacent members with different values. Neither is an alias of the
        /// other.
        /// </summary>
        public const string SendOff = "absenden";
        public const string Send = "senden";
        public const string ThanksForAssistance = "dank_unterstuetzung";
        public const string Remarks = "anmerkungen";
        /// <summary>
        /// The value is used exactly as written. A lookup with any other spelling would not find
        /// this entry.
        /// </summary>
        public const string Welcome = "herzlich_willkommne";
        public const string YourDirectLine = "ihr_direkter_draht";
        public const string AccessLoadsMessage = "ihnen_zugang_ladungsangebot";
        public const string GetMoneyFaster = "kommen_schneller_geld";
        public const string QuicklyUploadDocuments = "laden_bequem_benoetigten_dokumente_transportauftrages";
        public const string ReportCurrentStatus = "melden_ihren_be_entladestatus_app";
        public const string ScheduleVehicles = "damit_koennen_fahrzeuge_effektiver_eingeplant";
        public const string AnyQuestions = "haben_sie_fragen";
        public const string ContactCountrySpecialist = "kontaktieren_laenderspezialisten";
        public const string UploadShippingDocuments = "frachtdokumente_upload";
        public const string OrderStatus = "auftragsstatus";
        public const string SelectPartnerNumber = "firma_waehlen";
        public const string ContactSaved = "kontakt_gespeichert";
        public const string Apply = "bewerben_sie_sich";
        public const string SelectDate = "datum_waehlen";
        public const string ContactNotSaved = "kontakt_nicht_gespeichert";
        public const string PleaseChangeYourSettings = "aendern_ihre_einstellungen";
        public const string PhoneAbbreviation = "tel";
        public const string FaxAbbreviation = "fax";
        public const string EnterSearchTerm = "suchbegriff_eingeben";
        public const string NoCompanySelected = "haben_derzeit_keine_firma_ausgewaehlt";
        public const string IncorrectOrIncompleteInput = "eingabe_korrekt_unvollstaendig";
        public const string EnterValidZipCode = "bitte_geben_gueltige_plzort";
        public const string DeleteContactPartner = "wirklich_loeschen";
        /// <summary>
        /// Processing's value is the leading part of this one. They are still two separate members
        /// with two separate values, and one is not built from the other.
        /// </summary>
        public const string ProcessingMode = "bearbeitungsmodus_koennen_frachtdokumente_drehen_skalieren";
        public const string Enlarge = "vergroessern";
        public const string Reduce = "verkleinern";
        public const string Rotate = "drehen";
        public const string CallThisNumber = "soll_die_ansprechperson_angerufen_werden";
        public const string CurrentlyNoLoads = "derzeit_liegen_keine_ladungen_vor";
        public const string MapLocationNotFound = "karte_standort_nicht_verfuegbar";
        public const string MaintenanceAppNotAvailable = "wartung_login_nicht_verfuegbar";
        public const string Processing = "bearbeitungsmodus";
        /// <summary>
        /// AddContactToContactList pairs with the DeleteContact keys above it. It is a confirmation
        /// text separate from ContactSaved and ContactNotSaved, which report the outcome.
        /// </summary>
        public const string AddContactToContactList = "moechten_diesen_ansprechpartner_kontaktliste_hinzufuegen";
        public const string RailwayCompany = "bahngesellschaft";
        public const string FerryCompany = "faehrgesellschaft";
        public const string Checkpoint = "checkpoint";
        public const string Next = "weiter";

        /// <summary>
        /// This group continues without a header comment. TrailerDamaged, ReportTrailerDamage and
        /// TrailerDamage are three distinct keys that share a topic.
        /// </summary>
        public const string TrailerDamaged = "trailer_beschaedigt";
        public const string ReportTrailerDamage = "trailerschaden_melden";
        /// <summary>
        /// The counts inside the key are part of its text. This class does not enforce how many
        /// photos are taken; it only names the prompt.
        /// </summary>
        public const string PleaseTwoPhotos = "bitte_2_fotos_4_trailerzustand";
        public const string InvalidGuestLink = "tut_leid_link_leider_gueltig";
        public const string ResponsibleTransportManager = "bitte_ihren_zustaendigen_transport_manager";
        public const string TrailerDamage = "trailerschaden";
        public const string TrailerCheck = "trailercheck";
        /// <summary>
        /// LasiTitle, LoadSecuringTitle, LoadSecuring and DocumentationOfSecuredLoad all have
        /// different values. Check which one a screen references before reusing one elsewhere.
        /// </summary>
        public const string LasiTitle = "ladungssicherung_dokumentiert";
        public const string TakePhotoOfLoadSecuring = "ladungssicherung_fotografieren";
        public const string PleaseCheckTheTrailer = "bitte_ueberpruefen_uebernommenen_trailer";
        public const string PleaseEnterTrailerRegistrationNumber = "geben_kennzeichen_trailers_leerzeichen_zb";
        public const string DamageReported = "schaden_gemeldet";

        // TRAILERSCHADEN
        public const string Optional = "optional";
        /// <summary>
        /// Tires through LandingLegs are seven part names. Each has a matching DocumentXWith1Photo
        /// prompt below, whose value is the part's value with a fixed prefix: for example, Tires is
        /// "reifen" and DocumentTireWith1Photo is "bitte_1_foto_reifen".
        /// </summary>
        public const string Tires = "reifen";
        public const string Tarpaulin = "plane";
        public const string Construction = "aufbau";
        public const string Doors = "tueren";
        public const string SideUnderrideGuard = "seitenanfahrschutz";
        public const string RearUnderrideGuard = "heckunterfahrtschutz";
        public const string LandingLegs = "stuetzbeine";
        public const string Note = "hinweis";
        public const string LasiWith2Photo = "bitte_2_foto_8_fotos";
        /// <summary>
        /// The number after the double underscore is part of the key. Without it, the value would
        /// no longer match the stored entry this member names.
        /// </summary>
        public const string WaschPhoto = "bitte_1_foto_8_fotos__36194";
        /// <summary>
        /// This value is exactly 50 characters long and stops partway through a word, as does
        /// WaschSuccess. Copy it unchanged, because completing the word would make a different key.
        /// </summary>
        public const string LasiSuccess = "dokumentation_ladungssicherung_wurde_erfolgreich_u";
        public const string WaschSuccess = "dokumentation_warenschadens_wurde_erfolgreich_uebe";

        /// <summary>
        /// These seven prompts are written out in full, not built from the part keys above.
        /// Changing a part's value therefore leaves its prompt key unchanged, and the two must be
        /// edited together if they are to stay paired.
        /// </summary>
        public const string DocumentTireWith1Photo = "bitte_1_foto_reifen";
        public const string DocumentConditionTarpaulinWith1Photo = "bitte_1_foto_plane";
        public const string DocumentConditionOfBodyWith1Photo = "bitte_1_foto_aufbau";
        public const string DocumentConditionOfDoorsWith1Photo = "bitte_1_foto_tueren";
        public const string DocumentConditionOfSideUnderrideGuardWith1Photo = "bitte_1_foto_seitenanfahrschutz";
        public const string DocumentConditionOfRearUnderrideGuardWith1Photo = "bitte_1_foto_heckunterfahrtschutz";
        /// <summary>
        /// The value pairs with LandingLegs above: the shared prefix plus "stuetzbeine". This holds
        /// even though the member name mentions support legs.
        /// </summary>
        public const string DocumentConditionOfConditionOfSupportLegsWith1Photo = "bitte_1_foto_stuetzbeine";

        public const string PrivacyPolicy = "datenschutz";
        public const string PrivacyPolicyText = "ja_daten_zweck_durchfuehrung_frachtgeschaefts";
        public const string PrivacyPolicyFurtherInformation = "naehere_informationen_datenverarbeitung_finden_hier";
        public const string INFO = "info";
        public const string ReadAndAcceptPrivacyPolicy = "hiermit_stimme_ich_zu";
        public const string LocationServicesPermissionDialogTitle = "standortfreigabe_erforderlich";
        /// <summary>
        /// The dialog text is split across Text1 and Text2, two keys with two entries. Showing both
        /// parts takes two lookups, and this class does not join them.
        /// </summary>
        public const string LocationServicesPermissionDialogText1 = "bitte_einstellungen_app_zugriff_ihren";
        public const string LocationServicesPermissionDialogText2 = "waehlen_dabei_option_immer";
        public const string LocationServicesPermissionDialogButton = "einstellungen_oeffnen";
        //ANDERE
        public const string GoodsDamagedText = "warenschaden_melden";
        public const string LoadSecuringTitle = "ladungssicherung";
        public const string OptionalDocumentsNotificationAdditionalText = "dokumente_fotos_fuer_abrechnung_herangezogen";
        public const string GpsTrackingDeactivated = "gpsortung_deaktiviert_bitte_aktivieren_bedarf";

        /// <summary>
        /// ElectricsLightingSystem, Brakes and AirSuspensionUnit are followed by three photo
        /// prompts that share one stem. The three prompts are told apart only by their trailing
        /// numbers.
        /// </summary>
        public const string ElectricsLightingSystem = "elektrik_lichtanlage";
        public const string Brakes = "bremsen";
        public const string AirSuspensionUnit = "luftanlage";
        /// <summary>
        /// The three values differ only in the suffix: the bare stem here, then "_35061" and
        /// "_35062". If the suffixes were dropped, all three members would hold equal strings, and
        /// any lookup would return one entry for all of them.
        /// </summary>
        public const string DocumentElectricsLightingSystemWith_1_2_photos = "bitte_1_foto_2_fotos";
        public const string DocumentBrakesWith_1_2_photos = "bitte_1_foto_2_fotos_35061";
        public const string DocumentVentilationWith_1_2_photos = "bitte_1_foto_2_fotos_35062";


        public const string CurrentOrders = "auftraege";
        public const string GeneralReview = "kennzeichen_manuell_eingeben";
        /// <summary>
        /// This value is 50 characters long and ends partway through a word. It must be kept as
        /// written for the lookup to find its entry.
        /// </summary>
        public const string PleaseSelectGeneralCheckOption = "transport_liste_moechten_transportunabhaengigen_tr";
        public const string PleaseContactLkwZalvivia = "sollten_zusaetzliche_dokumente_benoetigen_ihren";
        public const string NotPossibleToContinueDrivingTitle = "weiterfahrt_nicht_moeglich";
        /// <summary>
        /// NotPossibleToContinueDrivingText is also 50 characters and cut partway through a word.
        /// It pairs with the Title key above it as two separate lookups.
        /// </summary>
        public const string NotPossibleToContinueDrivingText = "sichere_weiterfahrt_aktuellen_trailerzustand_moegl";

        //PROFIL BEARBEITEN
        public const string MyProfil = "mein_profil";
        /// <summary>
        /// PersonalDetails is the first numbered member after the profile header. The keys from
        /// here through LoginWithYourOldEmailAddress cover profile, document and password screens.
        /// </summary>
        public const string PersonalDetails = "persoenliche_daten";
        public const string IdDocuments = "ausweisdokumente";
        /// <summary>
        /// The three DriverSelfIdentificationLabel keys are numbered parts of one text. Each part
        /// is a separate entry, so a screen must show each one on its own.
        /// </summary>
        public const string DriverSelfIdentificationLabel1 = "vielzahl_transporten_muessen_fahrer_be";
        public const string DriverSelfIdentificationLabel2 = "deshalb_bereits_moeglichkeit_ausweisdokumente_anzugeben";
        public const string DriverSelfIdentificationLabel3 = "folgende_dokumente_system_akzeptiert";
        public const string Passport = "reisepass";
        public const string IdentityCard = "personalausweis";
        public const string DrivingLicense = "pkw_fuehrerschein";
        public const string Add = "hinzufuegen";
        public const string DocumentsUpdateLabel = "fuer_aktualisierung_ihren_persoenlichen_ansprechpartner";
        public const string IssuedOn = "ausgestellt_am";
        public const string ValidUntil = "gueltig_bis";
        /// <summary>
        /// Step1 and Step2 are separate keys whose values end in the step number. A third step
        /// would need its own member and entry; it cannot be produced from these.
        /// </summary>
        public const string Step1 = "schritt_1";
        public const string Step2 = "schritt_2";
        public const string OfResults = "von_ergebnissen";
        public const string EnterDocumentDetails = "bitte_folgende_dokumentdetails_tippen_speichern";
        public const string IdCardNumber = "ausweisnummer";
        /// <summary>
        /// The number after the double underscore is part of this key. "dokumentupload" alone would
        /// be a different key.
        /// </summary>
        public const string DocumentUpload = "dokumentupload_34353";
        public const string ViewUserProfileLabel = "profil_einsehen";
        public const string Ms = "frau";
        public const string FirstName = "vorname";
        public const string Surname = "nachname";
        public const string EmailAlreadyInUse = "eingegebene_email_adresse_benutzername_verwendet";
        public const string UseDifferentEmail = "bitte_email_adresse_nehmen_kontakt";
        public const string DetailsSuccessfullyChanged = "ihre_daten_wurden_erfolgreich_geaendert";
        public const string Nationality = "nationalitaet";
        public const string Birthdate = "geburtsdatum";
        /// <summary>
        /// PleaseSelect1 and PleaseSelect, in the support group, share a name stem but hold
        /// unrelated values. Choose between them by the entry, not by the name.
        /// </summary>
        public const string PleaseSelect1 = "bitte_waehlen_sie_1";
        public const string International = "international";
        public const string ThanksForRegistration = "danke_registrierung";
        public const string YourCurrentPassword = "ihr_aktuelles_passwort";
        public const string ChangePasswordLabel1 = "bereich_koennen_passwort_aendern_aenderung";
        public const string ChangePasswordLabel2 = "bitte_beachten_vorgegebenen_sicherheitsrichtlinien";
        public const string YourNewPassword = "ihr_neues_passwort";
        /// <summary>
        /// AtLeast8Characters, UseUpperLowerCaseLetters and AtLeast1Number only name the text of
        /// the password rules. Nothing in this class checks a password against them.
        /// </summary>
        public const string AtLeast8Characters = "mindestens_8_zeichen";
        public const string UseUpperLowerCaseLetters = "gross_und_kleinbuchstaben_verwenden";
        public const string AtLeast1Number = "mindestens_1_zahl";
        public const string NewPassword = "neues_passwort";
        public const string RepeatPassword = "wiederholung_passwort";
        public const string PasswordSuccessfullyChanged = "ihr_passwort_wurde_erfolgreich_geaendert";
        public const string YourNewEmailNotVerified = "neue_email_adresse_wurde_bestaetigt";
        public const string YourEmailSuccessfullyChanged = "email_adresse_wurde_erfolgreich_geaendert";
        public const string ChangeEmailUsername = "email_benutzername_aendern";
        public const string ChangeEmailAddress = "email_adresse_aendern";
        public const string UseYourOldEmailAddress = "bitte_emailadresse_fuer_anmeldung_bestaetigt";
        public const string VerifyAgain = "erneut_bestaetigen";
        public const string LoginWithYourOldEmailAddress = "melden_alten_emailadresse_fortzufahren";

        //NEUE ZALVIVIA POINTS SEITE:
        public const string Start = "start";
        /// <summary>
        /// Start is the first member after the section header. This key uses a generic error
        /// wording distinct from UnknownError and ServiceErrorTryAgain.
        /// </summary>
        public const string ZalviviaPointsUnexpectedErrorOccurred = "unerwarteter_fehler_aufgetreten";
        public const string WhereWereYouBorn = "wo_sind_sie_geboren";
        public const string SamsungDidKarte = "samsung_did_karte";
        public const string PleaseSelectTypeOfDocument = "bitte_waehlen_art_dokuments";
        public const string TheyWillContinueAutomatically = "sie_werden_automatisch_weitergefuehrt";
        public const string ProcessingNotPossible = "bearbeitung_nicht_moeglich";

        ////NEUE POIS SEITE:
        public const string Pois = "pois";
        /// <summary>
        /// PoisUsful, PoisMapView and the other Pois members share a name prefix, but their values
        /// do not. The prefix exists only in the C# names.
        /// </summary>
        public const string PoisUsful = "nuetzliche_pois";
        public const string PoisMapView = "kartenansicht";
        public const string PoisListView = "listenansicht";
        public const string PoisLocationInfo = "damit_points_interest_naehe_koennen";
        public const string PoisFilter = "poifilter";
        public const string PoisChooseCategories = "hier_koennen_poikategorien_auswaehlen_karte";
        public const string PoisCategories = "kategorien";

        //NEUE TRUCKERPOINTS SEITE:

        public const string LoadSecuring = "ladungssicherung_";
        public const string TruckerPoints = "truckerpoints";
        public const string VideoTutorials = "videotutorials";
        public const string MaterialDepot = "materialdepot";
        /// <summary>
        /// NumberOfTruckerpointsReceived heads a run of keys for the actions that earn points and
        /// the reasons none were given. Each reason is a separate key, and this class does not pick
        /// among them.
        /// </summary>
        public const string NumberOfTruckerpointsReceived = "anzahl_truckerpoints_erhalten";
        public const string FreightDocumentsUpload = "fuer_den_frachtdokumenteupload";
        public const string DocumentationOfLoadSecuring = "fuer_die_dokumentation_der_ladungssicherung";
        public const string CarryingOutTrailerCheck = "fuer_die_durchfuehrung_des_trailerchecks";
        public const string TransmittingGpsSignals = "fuer_das_uebermitteln_von_gpssignalen";
        public const string UnfortunatelyNoTruckerPointsReceived = "leider_keine_truckerpoints_erhalten";
        public const string MonthlyMaximumReached = "das_monatliche_maximum_wurde_erreicht";
        public const string ActivityAlreadyRewardedForTransport = "aktion_fuer_diesen_transport_belohnt";
        /// <summary>
        /// This value is 50 characters long and ends partway through a word. It is distinct from
        /// LoadSecuringDocumentationRequired further down.
        /// </summary>
        public const string DocumentationOfLoadSecuringNotRequired = "transport_keine_dokumentation_ladungssicherung_not";
        public const string NoTrailerCheckRequired = "transport_trailercheck_notwendig";
        public const string UploadNotTakePlaceWithinSpecifiedTime = "upload_transport_erfolgte_innerhalb_zeitvorgabe";
        public const string ForCompletingProfile = "fuer_das_vervollstaendigen_des_profils";

        //NEUE SUPPORT SEITE:
        public const string HelpSupport = "hilfe_und_support";
        public const string HowCanWeHelpYou = "wie_koennen_wir_ihnen_helfen";
        /// <summary>
        /// Each of the four options from here has a full key and a Short key with its own value.
        /// The Short value is not cut from the full one; HaveSuggestionForImprovementShort, for
        /// instance, is "idee". Both values therefore need entries.
        /// </summary>
        public const string TechnicalProblem = "ich_habe_ein_technisches_problem";
        public const string TechnicalProblemShort = "technisches_problem";
        public const string NotReceivingAnyInformation = "ich_erhalte_keine_falsche_informationen";
        public const string NotReceivingAnyInformationShort = "fehlende_oder_falsche_information";
        public const string HaveSuggestionForImprovement= "ich_habe_einen_verbesserungsvorschlag";
        public const string HaveSuggestionForImprovementShort= "idee";
        public const string WantToGiveFeedback = "ich_moechte_feedback_geben";
        public const string WantToGiveFeedbackShort = "allgemeines_feedback";
        public const string WhatIsItAboutExactly = "um_was_geht_es_genau";
        /// <summary>
        /// The suffix after the double underscore is part of the key. It keeps this value distinct
        /// from the PleaseSelect1 key in the profile group.
        /// </summary>
        public const string PleaseSelect = "bitte_auswaehlen__38719";
        public const string TransportOverview = "transportuebersicht";
        public const string TransportOrder = "transportauftrag";
        public const string GpsConnection = "gps_verbindung";
        public const string DamageToGoods = "warenschaden";
        public const string Frachtdokumentenupload = "frachtdokumentenupload";
        public const string YourMessage = "nachricht";
        public const string WeWillTakeCareOfYourRequestShortly = "kuemmern_kuerze_anliegen";
        public const string BackToHomePage = "zurueck_zur_startseite";
        /// <summary>
        /// UploadPending and UploadComplete are separate from UploadSuccessful and
        /// DocumentsWereSentSuccessfully further down. Each has its own value.
        /// </summary>
        public const string UploadPending = "uebermittlung_laeuft";
        public const string UploadComplete = "upload_abgeschlossen";

        //NEUE FRACHTDOKUMENTE UPLOAD SEITE:

        public const string FreightDocuments = "frachtdokumente";
        /// <summary>
        /// SubmitFreightDocuments, FreightDocumentUploadTitle and SendFreightDocuments all hold
        /// different keys. Keep the one a screen already uses when editing that screen.
        /// </summary>
        public const string SubmitFreightDocuments = "fde_uebermitteln";

        //NEUE SCHULUNGSUNTELAGEN SEITE:

        public const string TrainingDocuments = "schulungsunterlagen";
        public const string DriverHandbook = "fahrerhandbuch";

        //NEUE DATENSCHUTZ UND STANDORT SEITE:
        public const string RequestYourLocationData = "abfrage_ihrer_standortdaten";
        public const string GalroVexNeedsAccessToYourLocation = "loadsnbsptoday_benoetigt_zugriff_ihren_standort";
        /// <summary>
        /// This value is 50 characters long and ends partway through a word, like the other cut
        /// keys above. Copy it exactly.
        /// </summary>
        public const string GPSTrackingOnlyTakesPlaceDuringTransport = "gpstracking_findet_waehrend_transports_ausgeschalt";
        public const string MoreInformationOnDataProtection = "infos_datenschutz_finden_einstellungen";
        public const string Allow = "erlauben";
        public const string DoNotAllow = "nicht_erlauben";

        public const string ToUseThisFunctionLogInAgain = "funktion_nutzen_koennen_loggen_erneut";
        public const string ToLogin = "zum_login";
        /// <summary>
        /// DataCouldNotBeLoaded and TransportDataCouldNotBeLoaded, further down, are separate keys
        /// with unrelated values.
        /// </summary>
        public const string DataCouldNotBeLoaded = "daten_konnten_nicht_geladen_werden";
        public const string Depot = "cxw_depot";
        public const string TDocument = "tdokument";
        /// <summary>
        /// NameNeutralisation, ValueNeutralisation and NameAndValueNeutralisation are three stored
        /// keys. The combined one has its own value and is not assembled from the other two.
        /// </summary>
        public const string NameNeutralisation = "namensneutralisierung";
        public const string ValueNeutralisation = "wertneutralisierung";
        public const string NameAndValueNeutralisation = "namens_und_wertneutralisierung";
        public const string Date = "termin";
        public const string ClosingTime = "closing_time";
        public const string TrailerPreparation = "trailerbereitstellung";
        public const string NotReadyForCollection = "noch_nicht_abholbereit";
        public const string ReadyForCollection = "abholbereit";
        public const string Unknown = "unbekannt";
        public const string Trailer = "fahrzeugtyp_trailer";
        public const string FreightDocumentUploadTitle = "fde_senden";
        /// <summary>
        /// MaxDocuments, AllowedFormats, MaxPerDocument and MaxTotal name only the labels. The
        /// actual limits and formats are not defined in this class.
        /// </summary>
        public const string MaxDocuments = "max_erlaubte_anzahl_dokumente";
        public const string AllowedFormats = "erlaubte_dateiformate";
        public const string MaxPerDocument = "max_groesse_pro_dokument";
        public const string MaxTotal = "max_groesse_gesamt";
        /// <summary>
        /// This value is 50 characters long and stops partway through a word, so it must be used
        /// unchanged.
        /// </summary>
        public const string ForPostingYouWillReceiveCoverSheet = "fuer_versand_deckblatt_transportauftrag_originaldo";
        public const string EmptyCollection = "haben_keine_dateien_ausgewaehlt";
        public const string UploadSuccessful = "upload_erfolgreich";
        public const string DocumentsWereSentSuccessfully = "wurden_dokumente_erfolgreich_uebermittelt";
        public const string DocumentsAlreadyTransmited = "es_wurden_bereits_dokumente_uebermittelt";
        public const string YourDocumentsCurrentlyReviewed = "dokumente_gerade_ueberprueft_umgehend_feedback";
        public const string TrailerOk = "trailer_in_ordnung";
        public const string AverageLengthOfStay = "durchschnittliche_aufenthaltszeit";
        /// <summary>
        /// Hours and Minutes are short unit keys. Minutes carries a numeric suffix after a double
        /// underscore, which is part of its key.
        /// </summary>
        public const string Hours = "std";
        public const string Minutes = "min__39612";
        public const string BookingDetails = "details_zur_buchung";
        public const string IntermodalStatus = "status";
        public const string IntermodalBookingStatus = "buchungsstatus";
        public const string Accompanied = "begleitet";
        /// <summary>
        /// The "_1" ending belongs to both the Yes and No keys. Looking up "ja" or "nein" without
        /// it would be a different key.
        /// </summary>
        public const string Yes = "ja_1";
        public const string No = "nein_1";
        public const string TractorUnit = "fahrzeugaufbau_zugmaschine";
        /// <summary>
        /// The suffix after the double underscore is part of this key, like the suffixed keys
        /// elsewhere in the class.
        /// </summary>
        public const string IluCode = "ilucode__48099";
        public const string Timetable = "fahrplan";
        public const string To = "nach";
        public const string Preparation = "bereitstellung";
        public const string LoadSecuringNotesTitle = "wichtiger_hinweis_zur_ladungssicherung";
        /// <summary>
        /// RecordArrival through ConfirmTrailerPickup are six action keys. The six past-tense keys
        /// from Arrival onward are separate members, not forms derived from these.
        /// </summary>
        public const string RecordArrival = "ankunft_erfassen";
        public const string ConfirmTrailerDelivery = "trailerabgabe_bestaetigen";
        public const string ConfirmLoading = "beladung_bestaetigen";
        public const string ConfirmUnloading = "entladung_bestaetigen";
        public const string RecordDeparture = "abfahrt_erfassen";
        public const string ConfirmTrailerPickup = "traileraufnahme_bestaetigen";
        public const string Arrival = "ankunft";
        public const string FerryDeparture = "abfahrt_faehre";
        public const string TrainDeparture = "abfahrt_bahn";
        public const string TrailerDroppedOff = "trailer_abgegeben";
        public const string LoadingCompleted = "beladung_abgeschlossen";
        public const string UnloadingCompleted = "entladung_abgeschlossen";
        public const string Departure = "abfahrt";
        public const string TrailerPickedUp = "trailer_aufgenommen";
        public const string FerryArrival = "ankunft_faehre";
        public const string TrainArrival = "ankunft_bahn";
        public const string RollOff = "rolloff";
        public const string ETA = "erwartete_ankunft";
        public const string Order = "auftrag";
        public const string GoodsHeaderText = "waren";
        public const string WasteCode = "abfallschluessel";
        public const string HazardousGoods = "gefahrgut";
        public const string UnNumber = "un_nummer";
        public const string HazardousGoodsClass = "gefahrgutklasse";
        public const string PackingGroup = "verpackungsgruppe";
        public const string TrailerCheckSuccess = "trailercheckdaten_uebermittelt";
        /// <summary>
        /// ConfirmTrailerRecording and ConfirmTrailerPickup share a stem. Only the numbered suffix
        /// keeps this value distinct, so the two members can carry different texts.
        /// </summary>
        public const string ConfirmTrailerRecording = "traileraufnahme_bestaetigen__46531";
        public const string WouldAlsoLikeToConfirmTrailerRecording = "moechten_traileraufnahme_ebenfalls_bestaetigen";
        public const string YesNowConfirmCurrentTime = "ja_jetzt_aktueller_uhrzeit_bestaetigen";
        public const string ConfirmLater = "spaeter_bestaetigen";
        public const string OptionalDocuments = "optionale_dokumente_uebermitteln";
        /// <summary>
        /// This value is 50 characters long and ends partway through a word. It is separate from
        /// UploadSuccessful and DocumentsWereSentSuccessfully.
        /// </summary>
        public const string OptionalSuccessful = "optionale_dokumente_wurden_erfolgreich_uebermittel";
        public const string Transports = "transporte";
        public const string Yesterday = "gestern";
        public const string Tomorrow = "morgen";
        /// <summary>
        /// The number of days is fixed inside the key text. This class sets no retention period.
        /// </summary>
        public const string TransportsSavedFor30Days = "transporte_fuer_30_tage_gespeichert";
        /// <summary>
        /// The suffix after the double underscore is part of this key. It keeps Filter distinct
        /// from the other filter keys below, such as NoFilterResultsFound.
        /// </summary>
        public const string Filter = "filtern__50691";
        public const string NoDriverAdded = "kein_fahrer_hinzugefuegt";
        public const string ShowAllTransports = "alle_transporte_anzeigen";
        /// <summary>
        /// This value runs to 60 characters and ends partway through a word, which is longer than
        /// the 50-character cut keys above. Key length is not a rule this class keeps, so copy each
        /// key as it is.
        /// </summary>
        public const string YouCanFindOurTransportOrderConditionsHere = "transportauftragsbedingungen_abweichungen_auftrag_anzeige_ap";
        public const string TrailerDocuments = "trailerdokumente";
        public const string NeutralisationMandatory = "neutralisierung_verpflichtend";
        public const string PersonResponsibleForImplementation = "verantwortliche_fuer_durchfuehrung";
        public const string You = "sie_anredepronom";
        public const string ForMoreInfoGetInTouchWithYourLkwZalviviaContactPerson = "fuer_informationen_kontaktieren_lkwnbspwalter_ansprechperson";
        public const string CustomsClearanceIsMandatory = "verzollung_ist_verpflichtend";
        public const string PleaseReferToTransportOrder = "weitere_details_verzollung_entnehmen_transportauftrag";
        public const string Important = "wichtig__51057";
        /// <summary>
        /// This value is also 60 characters and cut partway through a word, as is FewerQueries
        /// below. Use it unchanged.
        /// </summary>
        public const string CustomsClearanceDocumentsMustBeUploaded = "verzollungspapiere_muessen_gemeinsam_frachtpapieren_hochgela";
        public const string GpsTracking = "gps_tracking";
        public const string WantToShareMyGpsDataWithLkwZalvivia = "ich_moechte_gpsdaten_lkwnbspwalter_teilen";
        public const string WhyShouldIShareMyGpsDataWithLkwZalvivia = "warum_meine_gpsdaten_lkwnbspwalter_teilen";
        public const string BetterDowntimeTracking = "besseres_standzeitentracking";
        public const string FewerQueries = "weniger_rueckfragen_automatische_ankunfts_abfahrtzeiterfassu";
        public const string BetterPlanningOfRepeatOrders = "bessere_planbarkeit_der_folgeauftraege";
        public const string LoadSecuringDocumentationRequired = "dokumentation_der_ladungssicherung_notwendig";
        public const string DriverIsAskedToSecureLoadImmediately = "fahrer_gebeten_ladungssicherung_beladung_durchzufuehren";
        public const string HowAreGoodsSecured = "wie_wird_die_ware_gesichert";
        public const string ShowFunction = "zeige_die_funktion";
        public const string ToBeCarriedOutByDriver = "durch_den_fahrer_durchzufuehren";
        public const string YourContact = "ihr_kontakt";
        public const string Landline = "festnetz";
        public const string Mobile = "mobil";
        public const string Email = "e_mail";
        /// <summary>
        /// ActivityAlreadyRewarded and ActivityAlreadyRewardedForTransport, in the points group,
        /// hold different values, even though one name extends the other.
        /// </summary>
        public const string ActivityAlreadyRewarded = "aktion_belohnt_gratuliere_vollstaendiges_profil";
        public const string SorryNoSearchResults = "pech";
        public const string NotCompleted = "nicht_durchgefuehrt";
        public const string IncludingTripToDepot = "inkl_depotfahrt";
        public const string LoadingTerminal = "beladung_gt_terminal";
        public const string TerminalUnloading = "terminal_gt_entladung";
        public const string SearchByKeywords = "stichwortsuche";
        public const string ShowResults = "ergebnisse_anzeigen";
        public const string TypeOfOrder = "art_des_auftrages";
        public const string NoFilterResultsFound = "ausgewaehlten_filterkriterien_konnten_treffer_ermittelt";
        public const string DocumentationOfSecuredLoad = "ladungssicherung_dokumentieren__50694";
        public const string SendFreightDocuments = "frachtdokumente_senden";
        /// <summary>
        /// PendingTasks, ThereArePastTransportsWithPendingTasks and NoPendingTasks are three
        /// separate keys. Code that shows a list state has to choose one itself.
        /// </summary>
        public const string PendingTasks = "offene_aufgaben";
        public const string ThereArePastTransportsWithPendingTasks = "gibt_vergangene_transporte_offenen_aufgaben";
        public const string NoPendingTasks = "keine_offenen_aufgaben";
        public const string TextWasCopiedSuccessfully = "text_wurde_erfolgreich_kopiert";
        public const string Messages = "nachrichten";
        public const string NoMessagesAvailableForThisTransport = "keine_nachrichten_fuer_transport_verfuegbar";
        public const string MessageFromLKWZalvivia = "nachricht_von_lkwnbspwalter";
        public const string Read = "gelesen";
        public const string TransportDataCouldNotBeLoaded = "daten_bitte_ihren_zustaendigen_transport";
        public const string AllMessagesCanBeFoundInTheMenuMessages = "nachrichten_thema_finden_menuepunkt";
        public const string Transport = "transport";
        public const string YouWouldLikeToCarryOutTrailerCheck = "moechten_ihren_auftrag_trailercheck_durchfuehren";
        public const string ThisIsHowItWorks = "so_funktionierts";
        public const string TrailerLicensePlateNotAvailable = "trailerkennzeichen_ist_nicht_vorhanden";
        public const string MyOrders = "meine_auftraege";
        public const string HaveYouBeenGivenATrailer = "trailer_fuer_laengeren_zeitraum_ueberlassen";
        public const string DocumentTrailerCheck = "trailercheck_dokumentieren";
        public const string Back = "zurueck";
        public const string AdditionalInformation = "zusaetzliche_informationen";
        /// <summary>
        /// TransportsRoad and TransportsTrucking are separate list labels. LoadingOnly and
        /// UnloadingOnly, between them, are two more distinct keys.
        /// </summary>
        public const string TransportsRoad = "transporte_strasse";
        public const string LoadingOnly = "nur_beladung";
        public const string UnloadingOnly = "nur_entladung";
        public const string TransportsTrucking = "transporte_trucking";
        public const string CurrentlySomeTransportsCannotBeDisplayed = "derzeit_koennen_transporte_grund_daten";
        public const string ShowTransports = "transporte_anzeigen";
        public const string TransportDataMayVary = "daten_koennen_konkrete_details_hinweis";
        /// <summary>
        /// SendRejectedFreightDocuments is distinct from SendFreightDocuments. Each one needs its
        /// own entry.
        /// </summary>
        public const string SendRejectedFreightDocuments = "abgelehnte_frachtdokumente_senden";
        public const string PleaseTryAgain = "bitte_versuchen_sie_es_erneut";
        /// <summary>
        /// Unlike the members above, Delete is a static field and not a constant. Its value is read
        /// from this class at run time rather than copied into callers, and it cannot appear where
        /// a constant expression is required, such as a switch case label.
        /// </summary>
        public static  string Delete = "loeschen";
    }
}
