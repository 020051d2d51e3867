/*
 * Shows a timed confirmation toast after a document upload. Init takes an object array whose first
 * item is the DocumentUpload, then picks title and body texts by upload type and logs analytics
 * events. When the view appears, the Toast view fades in, stays for about eight seconds and then
 * closes itself; the close button takes the same path. Closing fades the toast out, pops the page,
 * clears App.IsVisibleDocumentUploadToast and, for some upload types outside guest sessions,
 * awards trucker bonus points.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Seltarel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.DocumentUpload
{
    public class DocumentUploadToastPageModel : BasePageModel
    {
        /// <summary>
        /// The upload this toast describes, set in Init. GetTranslations and CloseToast both branch
        /// on its DocumentUploadType.
        /// </summary>
        Helpers.DocumentUpload _documentUpload;
        string titleLabelText;
        public string TitleLabelText
        {
            get => titleLabelText;
            set
            {
                if (string.Equals(titleLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                titleLabelText = value;
                RaisePropertyChanged();
            }
        }

        string bodyLabelText;
        public string BodyLabelText
        {
            get => bodyLabelText;
            set
            {
                if (string.Equals(bodyLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                bodyLabelText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Set from the view. ShowToast and CloseToast both fade it, so it has to be assigned
        /// before the view appears.
        /// </summary>
        Border toast;
        public Border Toast
        {
            get => toast;
            set
            {
                if (object.Equals(toast, value))
                {
                    return;
                }

                toast = value;
                RaisePropertyChanged();
            }
        }

        ICommand closeCommand;
        public ICommand CloseCommand
        {
            get => closeCommand;
            set
            {
                if (object.Equals(closeCommand, value))
                {
                    return;
                }

                closeCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Set once the toast starts closing, so the close button and the timer in ShowToast close
        /// it only once.
        /// </summary>
        bool isClosedToast;
        public bool IsClosedToast
        {
            get => isClosedToast;
            set
            {
                if (isClosedToast == value)
                {
                    return;
                }

                isClosedToast = value;
                RaisePropertyChanged();
            }
        }


        public DocumentUploadToastPageModel()
        {
            // The close button and the automatic close both go through CloseToast.
            CloseCommand = new Command(async () => await CloseToast());
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            var initDataArr = initData as object[];
            // initData must be an object array whose first item is the DocumentUpload; a null or
            // any other type throws here.
            _documentUpload = (Helpers.DocumentUpload)initDataArr[0];

            GetTranslations();
        }

        protected override async Task OnViewAppeared()
        {
            // Marks the toast as shown app-wide; CloseToast clears the flag after the page has
            // been popped.
            App.IsVisibleDocumentUploadToast = true;
            await ShowToast();
        }

        void GetTranslations()
        {
            // Default title; only the freight documents case replaces it.
            TitleLabelText = TranslationsService.Translate("upload_abgeschlossen");

            // Upload types without a case keep the previous BodyLabelText and log no event.
            switch (_documentUpload.DocumentUploadType)
            {
                case DocumentUploadType.IDdocuments:
                    // Falls back to an empty string if the translation is null.
                    BodyLabelText = TranslationsService.Translate("ausweisdokumente") ?? "";
                    break;

                case DocumentUploadType.TransportsFreightDocuments:
                    TitleLabelText = TranslationsService.Translate("upload_erfolgreich");
                    BodyLabelText = TranslationsService.Translate("wurden_dokumente_erfolgreich_uebermittelt");
                    App.Firebase.LogEvent(
                        "MELVINEX_document_freight",
                        new Parameter("MELVINEX_pos_number", GetPositionNumber()));
                    break;

                case DocumentUploadType.TransportsTrailerCheck:
                case DocumentUploadType.TransportsTrailerCheckVoluntary:
                    BodyLabelText = TranslationsService.Translate("trailercheckdaten_uebermittelt");
                    // Request holds the trailer check as JSON; SeltarelTrailerCheckResult is
                    // dereferenced without a null check, so a missing result throws.
                    var seltarelTrailerCheckDataRequest =
                        (SeltarelTrailerCheckDataRequest)Newtonsoft.Json.JsonConvert.DeserializeObject(
                            _documentUpload.Request, typeof(SeltarelTrailerCheckDataRequest));
                    var positionNumberMELVINEXTrailerCheck = GetPositionNumber();
                    // A damage report takes precedence over an OK report, and if neither is set
                    // nothing is logged. Without a LeistungId the event carries the trailer plate;
                    // with one it carries the position number.
                    if (seltarelTrailerCheckDataRequest.SeltarelTrailerCheckResult.DamageReport != null)
                    {
                        if (string.IsNullOrEmpty(seltarelTrailerCheckDataRequest.LeistungId))
                        {
                            Analytics.LogFirebaseEventWGSTrailerDamageSent(
                                seltarelTrailerCheckDataRequest.SeltarelTrailerCheckResult.DamageReport.ContinueTransport,
                                seltarelTrailerCheckDataRequest.TrailerLicensePlate);
                        }
                        else
                        {
                            App.Firebase.LogEvent(
                                "MELVINEX_trailer_damage_sent",
                                new Parameter("MELVINEX_pos_number", positionNumberMELVINEXTrailerCheck));
                        }
                    }
                    else if (seltarelTrailerCheckDataRequest.SeltarelTrailerCheckResult.OkReport != null)
                    {
                        if (string.IsNullOrEmpty(seltarelTrailerCheckDataRequest.LeistungId))
                        {
                            App.Firebase.LogEvent(
                                "MELVINEX_trailer_check_sent",
                                new Parameter("MELVINEX_trailer_id", seltarelTrailerCheckDataRequest.TrailerLicensePlate));
                        }
                        else
                        {
                            App.Firebase.LogEvent(
                                "MELVINEX_trailer_ok",
                                new Parameter("MELVINEX_pos_number", positionNumberMELVINEXTrailerCheck));
                        }
                    }

                    break;

                case DocumentUploadType.TransportsLasi:
                    var positionNumber = GetPositionNumber();
                    // For example, a translation "Saved" with position "4711" gives
                    // "Saved\n(4711)"; without TransportFullInfo the text ends in "\n()".
                    BodyLabelText = string.Concat(
                        TranslationsService.Translate("dokumentation_ladungssicherung_wurde_erfolgreich_u"),
                        "\n(",
                        positionNumber,
                        ")");
                    App.Firebase.LogEvent(
                        "MELVINEX_document_load_securing",
                        new Parameter("MELVINEX_pos_number", positionNumber));
                    break;

                case DocumentUploadType.TransportsWasch:
                    var positionNumberWash = GetPositionNumber();
                    BodyLabelText = string.Concat(
                        TranslationsService.Translate("dokumentation_warenschadens_wurde_erfolgreich_uebe"),
                        "\n(",
                        positionNumberWash,
                        ")");
                    App.Firebase.LogEvent(
                        "MELVINEX_document_good_damage",
                        new Parameter("MELVINEX_pos_number", positionNumberWash));

                    break;

                case DocumentUploadType.TransportsOptional:
                    var positionNumberOptional = GetPositionNumber();
                    BodyLabelText = string.Concat(
                        TranslationsService.Translate("optionale_dokumente_wurden_erfolgreich_uebermittel"),
                        "\n(",
                        positionNumberOptional,
                        ")");
                    App.Firebase.LogEvent(
                        "MELVINEX_document_optional",
                        new Parameter("MELVINEX_pos_number", positionNumberOptional));
                    break;
            }
        }

        /// <summary>
        /// Returns the PositionsNummer of TransportFullInfo, or an empty string when there is no
        /// TransportFullInfo.
        /// </summary>
        string GetPositionNumber()
        {
            var positionsNummer = "";

            if (_documentUpload.TransportFullInfo != null)
            {
                positionsNummer = _documentUpload.TransportFullInfo.PositionsNummer;
            }

            return positionsNummer;
        }

        async Task ShowToast()
        {
            // Fades in over 2000 ms.
            await Toast.FadeTo(1, 2000u, Easing.Linear);

            // Eight one-second waits keep the toast fully visible for about eight seconds before
            // it closes itself.
            for (int i = 0; i < 8; i++)
            {
                await Task.Delay(1000);
            }

            // If the user has already closed the toast, IsClosedToast is set and this call does
            // nothing.
            await CloseToast();
        }

        async Task CloseToast()
        {
            if (!IsClosedToast)
            {
                // Set before the first await, so a second call during the fade-out returns at
                // once.
                IsClosedToast = true;
                await Toast.FadeTo(0, 2000u, Easing.Linear);
                await CoreMethods.PopPageModel(true, false);
                App.IsVisibleDocumentUploadToast = false;

                // Guest sessions, and uploads of ID, goods damage or optional documents, stop here
                // without trucker points.
                if (App.IsGuestLoginSession || _documentUpload.DocumentUploadType is DocumentUploadType.IDdocuments or
                    DocumentUploadType.TransportsWasch or DocumentUploadType.TransportsOptional)
                {
                    return;
                }

                // Only these three types award points. TransportsTrailerCheckVoluntary matches no
                // branch and gets none.
                if (_documentUpload.DocumentUploadType == DocumentUploadType.TransportsLasi)
                {
                    await BonusProgramHelpers.ReceiveTruckerPointsTransportsLasiDocumentsUpload(_documentUpload.TransportFullInfo);
                }
                else if (_documentUpload.DocumentUploadType == DocumentUploadType.TransportsFreightDocuments)
                {
                    await BonusProgramHelpers.ReceiveTruckerPointsTransportsFreightDocumentsUpload(_documentUpload.TransportFullInfo);
                }
                else if (_documentUpload.DocumentUploadType == DocumentUploadType.TransportsTrailerCheck)
                {
                    await BonusProgramHelpers.ReceiveTruckerPointsTransportsTrailerCheckDocumentsUpload(_documentUpload.TransportFullInfo);
                }
            }
        }
    }
}
