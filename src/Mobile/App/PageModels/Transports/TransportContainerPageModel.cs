/*
 * Backs a transport detail screen with two tabs, one for the transport and one for its message, by
 * turning a TransportDetailViewModel into label texts, visibility flags, grid column indexes and
 * commands for the view to bind to. Init takes the view model, stores the transport data and its
 * id, and then derives the header labels and columns and the neutralisation, customs and
 * load-securing boxes with their dividers. OnViewAppeared shows the unread notice the first time
 * the page appears; on every later appearance it reloads the transport by id and runs Init again.
 * ReverseInit takes data handed back by pages this one pushed, and PostInitializeTranslations
 * fills the translated texts. The commands set up in the constructor push other page models, and
 * some of them also log analytics events.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.TermsOfUse;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Models;
using GalroVex.Shared.Models.User;
using Colors = GalroVex.Mobile.App.Helpers.Colors;
using GalroVex.Mobile.App.Interfaces.DataAccess;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    /// <summary>
    /// Relies on BasePageModel for CoreMethods navigation, TranslationsService, Title and
    /// RaisePropertyChanged, and overrides its Init, ReverseInit, OnViewAppeared and
    /// PostInitializeTranslations hooks.
    /// </summary>
    public class TransportContainerPageModel : BasePageModel
    {
        #region dependencies
        private readonly ITermsOfUseService _termsOfUseService;
        private readonly IAuthenticationService _authenticationService;
        #endregion

        #region local variables
        /// <summary>
        /// Set to true in the constructor and cleared on the first OnViewAppeared, so that only the
        /// first appearance shows the notice popup and every later appearance reloads the transport
        /// instead.
        /// </summary>
        private bool _isFirstLoad;
        /// <summary>
        /// Copied from the transport data in Init. OnViewAppeared uses it to build a fresh view
        /// model for the reload.
        /// </summary>
        private string _leistungsId;
        /// <summary>
        /// Id of the first milestone whose load security is marked Required. It is set only when
        /// such a milestone exists; otherwise it keeps its previous value, or 0 before any
        /// assignment. OpenMilestoneDetail passes it on whatever it holds.
        /// </summary>
        int _firstMilestoneWithUndocumentedLasiId;
        /// <summary>
        /// Full transport data captured in Init. ShowActionMenu reads its position number when
        /// logging.
        /// </summary>
        LeistungStorylineResponse _transportsFullInfo;
        #endregion

        #region view model
        /// <summary>
        /// The shared data source. Several read-only properties below dereference it, so reading
        /// them before it is assigned throws.
        /// </summary>
        private TransportDetailViewModel transportdetailviewModel;
        public TransportDetailViewModel TransportDetailViewModel
        {
            get => transportdetailviewModel;
            // Assigning a new instance also raises change notifications for the four computed
            // properties that read from it, because they have no setters of their own to notify
            // the view. Assigning the same instance again returns early and raises nothing.
            set
            {
                if (Equals(transportdetailviewModel, value))
                    return;

                transportdetailviewModel = value;
                RaisePropertyChanged(nameof(IsVisibleActivateGpsView));
                RaisePropertyChanged(nameof(TransportContainsMessage));
                RaisePropertyChanged(nameof(FreightDocumentStatusResponse));
                RaisePropertyChanged(nameof(HasUploadedFreightDocuments));
                RaisePropertyChanged(nameof(TransportDetailViewModel));
            }
        }
        #endregion

        #region Labels
        #region truckerKuerzelAndZugmaschinenKennzeichen (simple label)

        private string truckerKuerzelAndZugmaschinenKennzeichenLabelText;
        /// <summary>
        /// Every bindable property in this class uses the same setter pattern. It compares the new
        /// value with the stored one (strings by ordinal comparison), returns without notifying if
        /// they are equal, and otherwise stores the value and raises PropertyChanged for that
        /// property alone.
        /// </summary>
        public string TruckerKuerzelAndZugmaschinenKennzeichenLabelText
        {
            get => truckerKuerzelAndZugmaschinenKennzeichenLabelText;
            set
            {
                if (string.Equals(truckerKuerzelAndZugmaschinenKennzeichenLabelText, value, StringComparison.Ordinal))
                    return;

                truckerKuerzelAndZugmaschinenKennzeichenLabelText = value;
                RaisePropertyChanged(nameof(TruckerKuerzelAndZugmaschinenKennzeichenLabelText));
            }
        }

        private bool isVisibleTruckerKuerzelAndZugmaschinenKennzeichen;
        public bool IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen
        {
            get => isVisibleTruckerKuerzelAndZugmaschinenKennzeichen;
            set
            {
                if (isVisibleTruckerKuerzelAndZugmaschinenKennzeichen == value)
                    return;

                isVisibleTruckerKuerzelAndZugmaschinenKennzeichen = value;
                RaisePropertyChanged(nameof(IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen));
            }
        }

        #endregion
        #region trailerKennzeichen (simple label)

        private string trailerKennzeichenLabelText;
        public string TrailerKennzeichenLabelText
        {
            get => trailerKennzeichenLabelText;
            set
            {
                if (string.Equals(trailerKennzeichenLabelText, value, StringComparison.Ordinal))
                    return;

                trailerKennzeichenLabelText = value;
                RaisePropertyChanged(nameof(TrailerKennzeichenLabelText));
            }
        }

        private bool isVisibleTrailerKennzeichen;
        public bool IsVisibleTrailerKennzeichen
        {
            get => isVisibleTrailerKennzeichen;
            set
            {
                if (isVisibleTrailerKennzeichen == value)
                    return;

                isVisibleTrailerKennzeichen = value;
                RaisePropertyChanged(nameof(IsVisibleTrailerKennzeichen));
            }
        }

        /// <summary>
        /// Grid column of the trailer plate in the header. SetHeaderVisibility sets it to 1 when
        /// the tractor label sits before it and to 0 otherwise.
        /// </summary>
        private int trailerKennzeichenColumn;
        public int TrailerKennzeichenColumn
        {
            get => trailerKennzeichenColumn;
            set
            {
                if (trailerKennzeichenColumn == value)
                    return;

                trailerKennzeichenColumn = value;
                RaisePropertyChanged(nameof(TrailerKennzeichenColumn));
            }
        }

        #endregion
        #region iluCode (simple label)

        private string iluCodeLabelText;
        public string IluCodeLabelText
        {
            get => iluCodeLabelText;
            set
            {
                if (string.Equals(iluCodeLabelText, value, StringComparison.Ordinal))
                    return;

                iluCodeLabelText = value;
                RaisePropertyChanged(nameof(IluCodeLabelText));
            }
        }

        private bool isVisibleIluCode;
        public bool IsVisibleIluCode
        {
            get => isVisibleIluCode;
            set
            {
                if (isVisibleIluCode == value)
                    return;

                isVisibleIluCode = value;
                RaisePropertyChanged(nameof(IsVisibleIluCode));
            }
        }

        /// <summary>
        /// Grid column of the ILU code in the header, from 0 to 2, depending on how many of the two
        /// earlier header items are visible.
        /// </summary>
        private int iluCodeColumn;
        public int IluCodeColumn
        {
            get => iluCodeColumn;
            set
            {
                if (iluCodeColumn == value)
                    return;

                iluCodeColumn = value;
                RaisePropertyChanged(nameof(IluCodeColumn));
            }
        }

        #endregion
        #region transportNeutralisation (accordion box)
        #region neutralisationMandatory (simple label)

        private string neutralisationMandatoryLabelText;
        public string NeutralisationMandatoryLabelText
        {
            get => neutralisationMandatoryLabelText;
            set
            {
                if (string.Equals(neutralisationMandatoryLabelText, value, StringComparison.Ordinal))
                    return;

                neutralisationMandatoryLabelText = value;
                RaisePropertyChanged(nameof(NeutralisationMandatoryLabelText));
            }
        }

        #endregion        
        #region personResponsibleForImplementationLabelText (simple label)

        /// <summary>
        /// Set by SetExpanderNoticeVisibility rather than PostInitializeTranslations. Its text
        /// depends on whether the neutralisation data carries a company name.
        /// </summary>
        private string personResponsibleForImplementationLabelText;
        public string PersonResponsibleForImplementationLabelText
        {
            get => personResponsibleForImplementationLabelText;
            set
            {
                if (string.Equals(personResponsibleForImplementationLabelText, value, StringComparison.Ordinal))
                    return;

                personResponsibleForImplementationLabelText = value;
                RaisePropertyChanged(nameof(PersonResponsibleForImplementationLabelText));
            }
        }

        #endregion        
        #region youLabelText (simple label)

        /// <summary>
        /// Holds the neutralisation company name, with a translated pronoun appended when the
        /// current user is that company. It is empty when no company name is given.
        /// </summary>
        private string youLabelText;
        public string YouLabelText
        {
            get => youLabelText;
            set
            {
                if (string.Equals(youLabelText, value, StringComparison.Ordinal))
                    return;

                youLabelText = value;
                RaisePropertyChanged(nameof(YouLabelText));
            }
        }

        #endregion        
        #region information (simple label)

        private string forMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText;
        public string ForMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText
        {
            get => forMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText;
            set
            {
                if (string.Equals(forMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText, value, StringComparison.Ordinal))
                    return;

                forMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText = value;
                RaisePropertyChanged(nameof(ForMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText));
            }
        }

        #endregion                
        #endregion
        #region isVisibleTransportNeutralisation (simple bool)

        /// <summary>
        /// Set from the neutralisation's Required flag only when neutralisation data exists. When
        /// that data is null, it keeps its previous value.
        /// </summary>
        private bool isVisibleTransportNeutralisation;
        public bool IsVisibleTransportNeutralisation
        {
            get => isVisibleTransportNeutralisation;
            set
            {
                if (isVisibleTransportNeutralisation == value)
                    return;

                isVisibleTransportNeutralisation = value;
                RaisePropertyChanged(nameof(IsVisibleTransportNeutralisation));
            }
        }

        #endregion
        #region transportCustom (accordion box)
        #region customsClearanceIsMandatory (simple label)

        private string customsClearanceIsMandatoryLabelText;
        public string CustomsClearanceIsMandatoryLabelText
        {
            get => customsClearanceIsMandatoryLabelText;
            set
            {
                if (string.Equals(customsClearanceIsMandatoryLabelText, value, StringComparison.Ordinal))
                    return;

                customsClearanceIsMandatoryLabelText = value;
                RaisePropertyChanged(nameof(CustomsClearanceIsMandatoryLabelText));
            }
        }

        #endregion
        #region important (simple label)

        private string importantLabelText;
        public string ImportantLabelText
        {
            get => importantLabelText;
            set
            {
                if (string.Equals(importantLabelText, value, StringComparison.Ordinal))
                    return;

                importantLabelText = value;
                RaisePropertyChanged(nameof(ImportantLabelText));
            }
        }

        #endregion
        #region customsClearanceDocumentsMustBeUploaded (simple label)

        private string customsClearanceDocumentsMustBeUploadedLabelText;
        public string CustomsClearanceDocumentsMustBeUploadedLabelText
        {
            get => customsClearanceDocumentsMustBeUploadedLabelText;
            set
            {
                if (string.Equals(customsClearanceDocumentsMustBeUploadedLabelText, value, StringComparison.Ordinal))
                    return;

                customsClearanceDocumentsMustBeUploadedLabelText = value;
                RaisePropertyChanged(nameof(CustomsClearanceDocumentsMustBeUploadedLabelText));
            }
        }

        #endregion
        #endregion
        #region isVisibleTransportCustoms (simple bool)


        private bool isVisibleTransportCustoms;
        public bool IsVisibleTransportCustoms
        {
            get => isVisibleTransportCustoms;
            set
            {
                if (isVisibleTransportCustoms == value)
                    return;

                isVisibleTransportCustoms = value;
                RaisePropertyChanged(nameof(IsVisibleTransportCustoms));
            }
        }

        #endregion
        #region isVisibleDivider1 (simple bool)

        /// <summary>
        /// Shown when exactly two of the three notice boxes are visible, and also when all three
        /// are. See the counting at the end of SetExpanderNoticeVisibility.
        /// </summary>
        private bool isVisibleDivider1;
        public bool IsVisibleDivider1
        {
            get => isVisibleDivider1;
            set
            {
                if (isVisibleDivider1 == value)
                    return;

                isVisibleDivider1 = value;
                RaisePropertyChanged(nameof(IsVisibleDivider1));
            }
        }

        #endregion
        #region expanderLasi (accordion box)
        #region loadSecuringDocumentationRequired (simple label)

        private string loadSecuringDocumentationRequiredLabelText;
        public string LoadSecuringDocumentationRequiredLabelText
        {
            get => loadSecuringDocumentationRequiredLabelText;
            set
            {
                if (string.Equals(loadSecuringDocumentationRequiredLabelText, value, StringComparison.Ordinal))
                    return;

                loadSecuringDocumentationRequiredLabelText = value;
                RaisePropertyChanged(nameof(LoadSecuringDocumentationRequiredLabelText));
            }
        }

        #endregion
        #region driverIsAskedToSecureLoadImmediately (simple label)

        private string driverIsAskedToSecureLoadImmediatelyLabelText;
        public string DriverIsAskedToSecureLoadImmediatelyLabelText
        {
            get => driverIsAskedToSecureLoadImmediatelyLabelText;
            set
            {
                if (string.Equals(driverIsAskedToSecureLoadImmediatelyLabelText, value, StringComparison.Ordinal))
                    return;

                driverIsAskedToSecureLoadImmediatelyLabelText = value;
                RaisePropertyChanged(nameof(DriverIsAskedToSecureLoadImmediatelyLabelText));
            }
        }

        #endregion
        #region howAreGoodsSecured (simple label)

        private string howAreGoodsSecuredLabelText;
        public string HowAreGoodsSecuredLabelText
        {
            get => howAreGoodsSecuredLabelText;
            set
            {
                if (string.Equals(howAreGoodsSecuredLabelText, value, StringComparison.Ordinal))
                    return;

                howAreGoodsSecuredLabelText = value;
                RaisePropertyChanged(nameof(HowAreGoodsSecuredLabelText));
            }
        }

        /// <summary>
        /// True when any milestone has load security with at least one LasiMerkmale entry. It also
        /// moves the show-function button into column 1.
        /// </summary>
        private bool isVisibleHowAreGoodsSecured;
        public bool IsVisibleHowAreGoodsSecured
        {
            get => isVisibleHowAreGoodsSecured;
            set
            {
                if (isVisibleHowAreGoodsSecured == value)
                    return;

                isVisibleHowAreGoodsSecured = value;
                RaisePropertyChanged(nameof(IsVisibleHowAreGoodsSecured));
            }
        }

        #endregion
        #region showFunction (simple label)

        private string showFunctionLabelText;
        public string ShowFunctionLabelText
        {
            get => showFunctionLabelText;
            set
            {
                if (string.Equals(showFunctionLabelText, value, StringComparison.Ordinal))
                    return;

                showFunctionLabelText = value;
                RaisePropertyChanged(nameof(ShowFunctionLabelText));
            }
        }

        /// <summary>
        /// 1 when the how-are-goods-secured button is visible, so the show-function button sits
        /// beside it; 0 when that button is hidden, so it takes the first column.
        /// </summary>
        private int lasiShowFunctionColumn;
        public int LasiShowFunctionColumn
        {
            get => lasiShowFunctionColumn;
            set
            {
                if (lasiShowFunctionColumn == value)
                    return;

                lasiShowFunctionColumn = value;
                RaisePropertyChanged(nameof(LasiShowFunctionColumn));
            }
        }

        #endregion
        #endregion
        #region isVisibleTransportLasi (simple bool)

        /// <summary>
        /// Visible only when some milestone requires load securing and no freight documents count
        /// as uploaded, according to HasUploadedFreightDocuments.
        /// </summary>
        private bool isVisibleTransportLasi;
        public bool IsVisibleTransportLasi
        {
            get => isVisibleTransportLasi;
            set
            {
                if (isVisibleTransportLasi == value)
                    return;

                isVisibleTransportLasi = value;
                RaisePropertyChanged(nameof(IsVisibleTransportLasi));
            }
        }

        #endregion
        #region isVisibleDivider2 (simple bool)

        /// <summary>
        /// Shown only when all three notice boxes are visible.
        /// </summary>
        private bool isVisibleDivider2;
        public bool IsVisibleDivider2
        {
            get => isVisibleDivider2;
            set
            {
                if (isVisibleDivider2 == value)
                    return;

                isVisibleDivider2 = value;
                RaisePropertyChanged(nameof(IsVisibleDivider2));
            }
        }

        #endregion
        #region toolbarItemContactImageSource (simple icon label)

        /// <summary>
        /// Set to the contact icon file name when a contact partner exists, and to an empty string
        /// otherwise.
        /// </summary>
        private string toolbarItemContactImageSource;
        public string ToolbarItemContactImageSource
        {
            get => toolbarItemContactImageSource;
            set
            {
                if (string.Equals(toolbarItemContactImageSource, value, StringComparison.Ordinal))
                    return;

                toolbarItemContactImageSource = value;
                RaisePropertyChanged(nameof(ToolbarItemContactImageSource));
            }
        }

        #endregion
        #region isVisibleToolbarItemContact (simple bool)

        private bool isVisibleToolbarItemContact;
        public bool IsVisibleToolbarItemContact
        {
            get => isVisibleToolbarItemContact;
            set
            {
                if (isVisibleToolbarItemContact == value)
                    return;

                isVisibleToolbarItemContact = value;
                RaisePropertyChanged(nameof(IsVisibleToolbarItemContact));
            }
        }

        #endregion 
        #region activateGpsLabelText (simple label)

        private string activateGpsLabelText;
        public string ActivateGpsLabelText
        {
            get => activateGpsLabelText;
            set
            {
                if (string.Equals(activateGpsLabelText, value, StringComparison.Ordinal))
                    return;

                activateGpsLabelText = value;
                RaisePropertyChanged(nameof(ActivateGpsLabelText));
            }
        }

        private Color activateGpsColor;
        public Color ActivateGpsColor
        {
            get => activateGpsColor;
            set
            {
                if (Equals(activateGpsColor, value))
                    return;

                activateGpsColor = value;
                RaisePropertyChanged(nameof(ActivateGpsColor));
            }
        }

        /// <summary>
        /// Starts from the app-wide flag, then is overwritten each time the page appears and when a
        /// GpsSwitchState comes back through ReverseInit. Changing it does not update
        /// ActivateGpsLabelText or ActivateGpsColor, which are computed only in
        /// PostInitializeTranslations.
        /// </summary>
        private bool isGpsTrackingOn = App.IsGpsTrackingOn;
        public bool IsGpsTrackingOn
        {
            get => isGpsTrackingOn;
            set
            {
                if (isGpsTrackingOn == value)
                    return;

                isGpsTrackingOn = value;
                RaisePropertyChanged(nameof(IsGpsTrackingOn));
            }
        }

        /// <summary>
        /// Derived from the view model's error flag, with no backing field. It is refreshed only
        /// through the TransportDetailViewModel setter.
        /// </summary>
        public bool IsVisibleActivateGpsView => !TransportDetailViewModel.IsVisibleError;

        #endregion 
        #region transportDataCouldNotBeRead (simple label)

        private string transportDataCouldNotBeLoadedLabelText;
        public string TransportDataCouldNotBeLoadedLabelText
        {
            get => transportDataCouldNotBeLoadedLabelText;
            set
            {
                if (string.Equals(transportDataCouldNotBeLoadedLabelText, value, StringComparison.Ordinal))
                    return;

                transportDataCouldNotBeLoadedLabelText = value;
                RaisePropertyChanged(nameof(TransportDataCouldNotBeLoadedLabelText));
            }
        }

        #endregion 
        #region noMessagesFound (simple label)

        private string noMessagesCouldBeFoundLabelText;
        public string NoMessagesCouldBeFoundLabelText
        {
            get => noMessagesCouldBeFoundLabelText;
            set
            {
                if (string.Equals(noMessagesCouldBeFoundLabelText, value, StringComparison.Ordinal))
                    return;

                noMessagesCouldBeFoundLabelText = value;
                RaisePropertyChanged(nameof(NoMessagesCouldBeFoundLabelText));
            }
        }

        #endregion
        #region containsFatalValidationError (simple bool)

        /// <summary>
        /// Copied from the transport data in Init. It also decides whether the action-menu icon is
        /// shown.
        /// </summary>
        private bool containsFatalValidationError;
        public bool ContainsFatalValidationError
        {
            get => containsFatalValidationError;
            set
            {
                if (containsFatalValidationError == value)
                    return;

                containsFatalValidationError = value;
                RaisePropertyChanged(nameof(ContainsFatalValidationError));
            }
        }

        #endregion
        #region transportContainsMessage (simple bool)

        /// <summary>
        /// True when the view model carries a notice. PostInitializeTranslations uses the same null
        /// check to add "(1)" to the messages tab title.
        /// </summary>
        public bool TransportContainsMessage => TransportDetailViewModel.LeistungsNoticeResponse != null;

        #endregion
        #region toolbarItemActionMenuIcon (simple icon label)

        /// <summary>
        /// Empty when the transport has a fatal validation error, which hides the action-menu icon,
        /// and otherwise the action-menu icon file name.
        /// </summary>
        private string toolbarItemActionMenuIcon;
        public string ToolbarItemActionMenuIcon
        {
            get => toolbarItemActionMenuIcon;
            set
            {
                if (string.Equals(toolbarItemActionMenuIcon, value, StringComparison.Ordinal))
                    return;

                toolbarItemActionMenuIcon = value;
                RaisePropertyChanged(nameof(ToolbarItemActionMenuIcon));
            }
        }

        #endregion
        #region tabTransportText (simple label)

        private string tabTransportText;
        public string TabTransportText
        {
            get => tabTransportText;
            set
            {
                if (string.Equals(tabTransportText, value, StringComparison.Ordinal))
                    return;

                tabTransportText = value;
                RaisePropertyChanged(nameof(TabTransportText));
            }
        }

        #endregion                
        #region tabMessagesText (simple label)

        private string tabMessagesText;
        public string TabMessagesText
        {
            get => tabMessagesText;
            set
            {
                if (string.Equals(tabMessagesText, value, StringComparison.Ordinal))
                    return;

                tabMessagesText = value;
                RaisePropertyChanged(nameof(TabMessagesText));
            }
        }

        #endregion
        #region subViews        
        #region selectedTabIndex (simple int)

        /// <summary>
        /// Kept in step with IsVisibleTransport and IsVisibleMessages by SelectedTabIndexChanged,
        /// where 0 means the transport tab and 1 the messages tab.
        /// </summary>
        private int selectedTabIndex;
        public int SelectedTabIndex
        {
            get => selectedTabIndex;
            set
            {
                if (selectedTabIndex == value)
                    return;

                selectedTabIndex = value;
                RaisePropertyChanged(nameof(SelectedTabIndex));
            }
        }

        #endregion
        #region isVisibleTransport (simple bool)

        /// <summary>
        /// Starts as true so that the transport tab's content is shown before any tab change,
        /// matching the default SelectedTabIndex of 0.
        /// </summary>
        private bool isVisibleTransport = true;
        public bool IsVisibleTransport
        {
            get => isVisibleTransport;
            set
            {
                if (isVisibleTransport == value)
                    return;

                isVisibleTransport = value;
                RaisePropertyChanged(nameof(IsVisibleTransport));
            }
        }

        #endregion
        #region isVisibleMessages (simple bool)
        
        private bool isVisibleMessages;
        public bool IsVisibleMessages
        {
            get => isVisibleMessages;
            set
            {
                if (isVisibleMessages == value)
                    return;

                isVisibleMessages = value;
                RaisePropertyChanged(nameof(IsVisibleMessages));
            }
        }

        #endregion   
        #region noticeText (simple label)

        /// <summary>
        /// Filled with the notice text on the first appearance, when the view model carries a
        /// notice.
        /// </summary>
        private string noticeText;
        public string NoticeText
        {
            get => noticeText;
            set
            {
                if (string.Equals(noticeText, value, StringComparison.Ordinal))
                    return;

                noticeText = value;
                RaisePropertyChanged(nameof(NoticeText));
            }
        }

        #endregion       
        #endregion
        #region header
        #region headerColumns (column definitions for header)

        /// <summary>
        /// One equal-width star column per visible header item, built by SetHeaderColumns. When no
        /// header item is visible, the collection is left as it was.
        /// </summary>
        private ColumnDefinitionCollection headerColumns;
        public ColumnDefinitionCollection HeaderColumns
        {
            get => headerColumns;
            set
            {
                if (Equals(headerColumns, value))
                    return;

                headerColumns = value;
                RaisePropertyChanged(nameof(HeaderColumns));
            }
        }

        #endregion
        #endregion        

        #endregion

        #region variables
        /// <summary>
        /// Passes the view model's response straight through, so it needs TransportDetailViewModel
        /// to be set.
        /// </summary>
        public FreightDocumentStatusResponse FreightDocumentStatusResponse => TransportDetailViewModel.FreightDocumentStatusResponse;
        /// <summary>
        /// True only for the five listed status strings, compared exactly and case-sensitively. Any
        /// other status, including null, gives false. The response itself must be non-null, because
        /// its status is read directly.
        /// </summary>
        public bool HasUploadedFreightDocuments => FreightDocumentStatusResponse.FrachtdokumentStatus == "NEU" || FreightDocumentStatusResponse.FrachtdokumentStatus == "NEU_ORIGINAL" ||
                                                   FreightDocumentStatusResponse.FrachtdokumentStatus == "ABGELEHNT" || FreightDocumentStatusResponse.FrachtdokumentStatus == "ABGELEHNT_ORIGINAL" ||
                                                   FreightDocumentStatusResponse.FrachtdokumentStatus == "ARCHIVIERT";
        #endregion

        #region commands

        #region show action menu
        private ICommand showActionMenuCommand;
        public ICommand ShowActionMenuCommand
        {
            get => showActionMenuCommand;
            set
            {
                if (Equals(showActionMenuCommand, value))
                    return;

                showActionMenuCommand = value;
                RaisePropertyChanged(nameof(ShowActionMenuCommand));
            }
        }

        #endregion
        #region show contact
        private ICommand showContactCommand;
        public ICommand ShowContactCommand
        {
            get => showContactCommand;
            set
            {
                if (Equals(showContactCommand, value))
                    return;

                showContactCommand = value;
                RaisePropertyChanged(nameof(ShowContactCommand));
            }
        }

        #endregion
        #region show contact action message
        private ICommand showContactActionMessageCommand;
        public ICommand ShowContactActionMessageCommand
        {
            get => showContactActionMessageCommand;
            set
            {
                if (Equals(showContactActionMessageCommand, value))
                    return;

                showContactActionMessageCommand = value;
                RaisePropertyChanged(nameof(ShowContactActionMessageCommand));
            }
        }

        #endregion
        #region show gps tracking page
        private ICommand showGpsTrackingPageCommand;
        public ICommand ShowGpsTrackingPageCommand
        {
            get => showGpsTrackingPageCommand;
            set
            {
                if (Equals(showGpsTrackingPageCommand, value))
                    return;

                showGpsTrackingPageCommand = value;
                RaisePropertyChanged(nameof(ShowGpsTrackingPageCommand));
            }
        }

        #endregion
        #region lasi how are goods secured
        private ICommand lasiHowAreGoodsSecuredCommand;
        public ICommand LasiHowAreGoodsSecuredCommand
        {
            get => lasiHowAreGoodsSecuredCommand;
            set
            {
                if (Equals(lasiHowAreGoodsSecuredCommand, value))
                    return;

                lasiHowAreGoodsSecuredCommand = value;
                RaisePropertyChanged(nameof(LasiHowAreGoodsSecuredCommand));
            }
        }

        #endregion
        #region lasi show function
        private ICommand lasiShowFunctionCommand;
        public ICommand LasiShowFunctionCommand
        {
            get => lasiShowFunctionCommand;
            set
            {
                if (Equals(lasiShowFunctionCommand, value))
                    return;

                lasiShowFunctionCommand = value;
                RaisePropertyChanged(nameof(LasiShowFunctionCommand));
            }
        }

        #endregion
        #region selectedTabIndexChanged
        private ICommand selectedTabIndexChangedCommand;
        public ICommand SelectedTabIndexChangedCommand
        {
            get => selectedTabIndexChangedCommand;
            set
            {
                if (Equals(selectedTabIndexChangedCommand, value))
                    return;

                selectedTabIndexChangedCommand = value;
                RaisePropertyChanged(nameof(SelectedTabIndexChangedCommand));
            }
        }

        #endregion
        #region close guest session
        private ICommand closeGuestSessionCommand;
        public ICommand CloseGuestSessionCommand
        {
            get => closeGuestSessionCommand;
            set
            {
                if (Equals(closeGuestSessionCommand, value))
                    return;

                closeGuestSessionCommand = value;
                RaisePropertyChanged(nameof(CloseGuestSessionCommand));
            }
        }

        #endregion

        #endregion

        #region ctor
        /// <summary>
        /// Wires each command to its handler. The two load-securing commands share
        /// OpenMilestoneDetail and differ only in the milestone detail tab they open (2 or 0). The
        /// tab command takes an int parameter holding the newly selected index.
        /// </summary>
        public TransportContainerPageModel(
            ITermsOfUseService termsOfUseService, 
            IAuthenticationService authenticationService)
        {
            _termsOfUseService = termsOfUseService;
            _authenticationService = authenticationService;

            ShowActionMenuCommand = new Command(async () => await ShowActionMenu());
            ShowContactCommand = new Command(async () => await ShowContact());
            ShowContactActionMessageCommand = new Command(async () => await ShowContactActionMessage());
            ShowGpsTrackingPageCommand = new Command(async () => await ShowGpsTrackingPage());
            LasiHowAreGoodsSecuredCommand = new Command(async () => await OpenMilestoneDetail(2));
            LasiShowFunctionCommand = new Command(async () => await LasiShowFunction());
            SelectedTabIndexChangedCommand = new Command<int>((selectedTabIndex) => SelectedTabIndexChanged(selectedTabIndex));
            CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());

            // This makes the first OnViewAppeared take the notice-popup branch rather than the
            // reload branch.
            this._isFirstLoad = true; 
        }

        /// <summary>
        /// Does anything only when initData is exactly a TransportDetailViewModel; GetType() is
        /// compared for equality, so subclasses are ignored. initData must not be null, because
        /// GetType() is called on it. The order inside matters: the view model has to be assigned
        /// before SetExpanderNoticeVisibility runs, since that method reads
        /// HasUploadedFreightDocuments through it. IsVisibleToolbarItemContact has to be set before
        /// the contact icon, which is chosen from it.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            // load data container
            if (initData.GetType() == typeof (TransportDetailViewModel))
            {
                // Assigning through the property raises notifications for the computed properties
                // that depend on the view model.
                TransportDetailViewModel = initData as TransportDetailViewModel;

                if (TransportDetailViewModel != null)
                {
                    // get data of transport
                    _transportsFullInfo = TransportDetailViewModel.TransportFullInfo;

                    // get id of transport
                    _leistungsId = _transportsFullInfo.LeistungsId;

                    // show or hide contact toolbar item
                    IsVisibleToolbarItemContact = _transportsFullInfo.ContactPartner != null;

                    // set bool for fatal error for showing label on UI
                    ContainsFatalValidationError = _transportsFullInfo.ContainsFatalValidationError;

                    // set toolbar contact and details icons
                    ToolbarItemContactImageSource = IsVisibleToolbarItemContact ? "contact.png" : "";
                    // On a fatal validation error the icon is empty, which hides the action menu
                    // entry.
                    ToolbarItemActionMenuIcon = ContainsFatalValidationError ? "" : "action_menu.png";

                    // set header info
                    SetHeaderVisibility();
                    // check if neutralisation, customs or lasi are required or not
                    SetExpanderNoticeVisibility();
                    // set how are goods secured visibility and so on
                    IsVisibleHowAreGoodsSecured = _transportsFullInfo.TransportMeilensteine.Any(x => x.LoadSecurity != null && x.LoadSecurity.LasiMerkmale.Any());
                    // set show function button position for condition above
                    LasiShowFunctionColumn = IsVisibleHowAreGoodsSecured ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// Handles data returned from pushed pages. Both checks compare the exact runtime type, so
        /// one returned object can match at most one branch; returnedData must not be null.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);

            // switch refreshed in action menu, refresh switch
            if (returnedData.GetType() == typeof (GpsSwitchState))
            {
                // Takes the switch state that comes back so that the bound toggle matches what was
                // chosen.
                IsGpsTrackingOn = ((GpsSwitchState) returnedData).Value;
            }

            // current TransportDetailViewModel was refreshed successfully
            if (returnedData.GetType() == typeof (TransportDetailViewModel))
            {
                // Re-runs the full Init with the refreshed view model, which recomputes the
                // header, the notice boxes and the button layout.
                Init(returnedData);
            }
        }
        #endregion

        /// <summary>
        /// Runs on every appearance. It first reloads the GPS switch state, then, in a guest
        /// session, passes the transport's data on to the GPS list setup. After that it either
        /// handles the first appearance or reloads the transport.
        /// </summary>
        protected override async Task OnViewAppeared()
        {
            await base.OnViewAppeared();

            // Get bool value for GpsSwitch
            IsGpsTrackingOn = await Fleet.IsAvailableGpsSwitchState();

            // in a guest session, prepare and give gps tracking list to app again
            if (App.IsGuestLoginSession)
            {
                // Uses the transport data currently on the view model, which may be the data from
                // a reload on an earlier appearance.
                await GalroVex.Mobile.App.Helpers.Fleet.SetListsForTransportsPushGps(TransportDetailViewModel.TransportFullInfo);
            }

            // show message popup
            if (_isFirstLoad)
            {
                // Cleared before any early return, so a transport without a notice still counts as
                // loaded, and later appearances take the reload branch.
                _isFirstLoad = false;

                var leistungsNoticeResponse = TransportDetailViewModel.LeistungsNoticeResponse;
                if (leistungsNoticeResponse == null)
                    return;

                // The notice text is kept for the messages tab whether or not it has been read.
                // Only an unread notice opens the popup page.
                NoticeText = leistungsNoticeResponse.Notice;
                if (!leistungsNoticeResponse.WasRead)
                {
                    // Pushes MessagePageModel with the notice as its data.
                    await CoreMethods.PushPageModel<MessagePageModel>(leistungsNoticeResponse, true, false);
                }
            }
            else
            {
                // reload this transport
                var _transportDetailViewModel = new TransportDetailViewModel(_leistungsId);
                // Only a successful load replaces the data. If InitialiseData returns false, the
                // page keeps showing the data it already has.
                if (await _transportDetailViewModel.InitialiseData())
                {
                    Init(_transportDetailViewModel);
                }
            }
        }

        /// <summary>
        /// Reads TransportDetailViewModel, so it depends on the view model being set. The GPS label
        /// and color reflect IsGpsTrackingOn only as it stands when this method runs.
        /// </summary>
        protected override void PostInitializeTranslations()
        {
            base.PostInitializeTranslations();

            // The position number becomes the page title, with an empty string when it is null.
            Title = TransportDetailViewModel.PositionsNummer ?? "";
            TabTransportText = TranslationsService.Translate("transport");
            // A notice adds a count of one to the messages tab title. For example, a translated
            // word "Messages" becomes "Messages (1)".
            TabMessagesText = TransportDetailViewModel.LeistungsNoticeResponse == null ?
                                                                (TranslationsService.Translate("nachrichten") ?? "") :
                                                                $"{TranslationsService.Translate("nachrichten")} (1)";
            
            // transportNeutralisation
            NeutralisationMandatoryLabelText = TranslationsService.Translate("neutralisierung_verpflichtend");
            ForMoreInfoGetInTouchWithYourBraveDexContactPersonLabelText = TranslationsService.Translate("fuer_informationen_kontaktieren_lkwnbspwalter_ansprechperson");
            // transportCustom
            CustomsClearanceIsMandatoryLabelText = TranslationsService.Translate("verzollung_ist_verpflichtend");
            // Adds "!" and a trailing space after the translated word, so that it runs straight
            // into the text that follows it.
            ImportantLabelText = $"{TranslationsService.Translate("wichtig__51057")}! ";
            // Joins two translated sentences with a single space into one label.
            CustomsClearanceDocumentsMustBeUploadedLabelText = $"{TranslationsService.Translate("verzollungspapiere_muessen_gemeinsam_frachtpapieren_hochgela")} {TranslationsService.Translate("weitere_details_verzollung_entnehmen_transportauftrag")}";
            // expanderLasi
            LoadSecuringDocumentationRequiredLabelText = TranslationsService.Translate("dokumentation_der_ladungssicherung_notwendig");
            DriverIsAskedToSecureLoadImmediatelyLabelText = TranslationsService.Translate("fahrer_gebeten_ladungssicherung_beladung_durchzufuehren");
            // Falls back to an empty string when the translation returns null. Most other labels
            // here do not use this fallback.
            HowAreGoodsSecuredLabelText = TranslationsService.Translate("wie_wird_die_ware_gesichert") ?? "";
            ShowFunctionLabelText = TranslationsService.Translate("zeige_die_funktion");
            // GpsTrackingPageModel
            ActivateGpsLabelText = IsGpsTrackingOn ? TranslationsService.Translate("gps_tracking") + " on" : TranslationsService.Translate("gps_tracking") + " off";
            ActivateGpsColor = IsGpsTrackingOn ? Colors.GpsTrackingOn : Colors.GpsTrackingOff;

            TransportDataCouldNotBeLoadedLabelText = TranslationsService.Translate("daten_bitte_ihren_zustaendigen_transport");
            NoMessagesCouldBeFoundLabelText = TranslationsService.Translate("keine_nachrichten_fuer_transport_verfuegbar");
        }

        #region methods

        /// <summary>
        /// Opens the detail view of the milestone stored by SetExpanderNoticeVisibility, on the
        /// given detail tab. When no milestone required load securing, the stored id is its default
        /// or earlier value.
        /// </summary>
        async Task OpenMilestoneDetail(int initMilestoneDetailTab)
        {
            await TransportDetailViewModel.OpenMilestoneDetail(_firstMilestoneWithUndocumentedLasiId, initMilestoneDetailTab);
        }

        /// <summary>
        /// Logs an analytics event for the load-securing message, then opens the milestone detail
        /// on tab 0.
        /// </summary>
        async Task LasiShowFunction()
        {
            App.Firebase.LogEvent("WGS_action_message", new Parameter("WGS_message_type", "load_securing_documentation_required"));
            await OpenMilestoneDetail(0);
        }

        #region methods for transport details

        /// <summary>
        /// Handles only indexes 0 and 1. Any other index is stored in SelectedTabIndex but leaves
        /// the visibility of both tabs unchanged. In each case the outgoing tab is hidden before
        /// the incoming one is shown.
        /// </summary>
        public void SelectedTabIndexChanged(int selectedTabIndex)
        {
            SelectedTabIndex = selectedTabIndex;

            switch (SelectedTabIndex)
            {
                // Transport
                case 0:
                {
                    IsVisibleMessages = false;
                    IsVisibleTransport = true;
                    break;
                }
                // Messages
                case 1:
                {
                    IsVisibleTransport = false;
                    IsVisibleMessages = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Pushes the action menu with the current view model as its data. The analytics event is
        /// logged only after the push completes, with the position number taken from the data
        /// captured in Init.
        /// </summary>
        public async Task ShowActionMenu()
        {
            await CoreMethods.PushPageModel<ActionMenuPageModel>(TransportDetailViewModel, true, false);
            App.Firebase.LogEvent("WGS_open_actions_menu", new Parameter("WGS_pos_number", _transportsFullInfo.PositionsNummer));
        }

        /// <summary>
        /// Opens the contact page for the transport's contact partner and logs a screen_view event.
        /// The contact toolbar item is shown only when that partner is non-null.
        /// </summary>
        public async Task ShowContact()
        {
            var contactPartner = TransportDetailViewModel.TransportFullInfo.ContactPartner;
            await CoreMethods.PushPageModel<ContactPageModel>(contactPartner, true, false);
            App.Firebase.LogEvent("screen_view", new Parameter("WGS_screen_name", "contact_detail"));
        }

        /// <summary>
        /// Same navigation as ShowContact, but logs no analytics event.
        /// </summary>
        public async Task ShowContactActionMessage()
        {
            var contactPartner = TransportDetailViewModel.TransportFullInfo.ContactPartner;
            await CoreMethods.PushPageModel<ContactPageModel>(contactPartner, true, false);
        }

        /// <summary>
        /// Zugmaschine and Trailer may be null; the null-conditional reads then give null values.
        /// The tractor label combines the short code and the plate when both are present. For
        /// example, "AB" and "W-123" give "AB-W-123", and with only one of them that value is used
        /// alone. Visibility flags are only ever set to true here, so items shown by an earlier
        /// Init stay visible.
        /// </summary>
        private void SetHeaderVisibility()
        {
            var truckerKuerzel = TransportDetailViewModel.Zugmaschine?.TruckerKuerzel;
            var zugmaschinenKennzeichen = TransportDetailViewModel.Zugmaschine?.ZugmaschinenKennzeichen;
            var trailerKennzeichen = TransportDetailViewModel.Trailer?.TrailerKennzeichen;
            var iluCode = TransportDetailViewModel.Trailer?.IluCode;

            if (truckerKuerzel != null && zugmaschinenKennzeichen != null)
            {
                TruckerKuerzelAndZugmaschinenKennzeichenLabelText =
                    $"{truckerKuerzel}-{zugmaschinenKennzeichen}";

                IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen = true;
            }
            else if (truckerKuerzel != null && zugmaschinenKennzeichen == null)
            {
                TruckerKuerzelAndZugmaschinenKennzeichenLabelText = truckerKuerzel ?? "";

                IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen = true;
            }
            else if (truckerKuerzel == null && zugmaschinenKennzeichen != null)
            {
                TruckerKuerzelAndZugmaschinenKennzeichenLabelText = zugmaschinenKennzeichen ?? "";

                IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen = true;
            }

            if (trailerKennzeichen != null)
            {
                TrailerKennzeichenLabelText = trailerKennzeichen;
                // The trailer plate moves to column 1 when the tractor label takes column 0.
                TrailerKennzeichenColumn = IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen ? 1 : 0;
                IsVisibleTrailerKennzeichen = true;
            }

            if (iluCode != null)
            {
                IluCodeLabelText = iluCode;
                // Places the ILU code right after whichever earlier items are visible. For
                // example, with the tractor label hidden and the trailer visible, the trailer is
                // in column 0 and the ILU code in column 1. With all three items visible, the ILU
                // code is in column 2.
                IluCodeColumn = IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen ? (IsVisibleTrailerKennzeichen ? 2 : 1) :
                                IsVisibleTrailerKennzeichen ? 1 : 0;
                IsVisibleIluCode = true;
            }

            // Runs after all visibility flags are final, because the column count is derived from
            // them.
            SetHeaderColumns();
        }

        /// <summary>
        /// Counts the visible header items and builds that many equal star columns. For example,
        /// two visible items give two columns of half the width each. With zero items no branch
        /// matches, and HeaderColumns is left unchanged.
        /// </summary>
        private void SetHeaderColumns()
        {
            int visibleHeaderItems = 0;
            if (IsVisibleTruckerKuerzelAndZugmaschinenKennzeichen)
                visibleHeaderItems++;
            if (IsVisibleTrailerKennzeichen)
                visibleHeaderItems++;
            if (IsVisibleIluCode)
                visibleHeaderItems++;

            if (visibleHeaderItems == 1)
            {
                HeaderColumns = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star } };
            }
            else if (visibleHeaderItems == 2)
            {
                HeaderColumns = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } };
            }
            else if (visibleHeaderItems == 3)
            {
                HeaderColumns = new ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } };
            }
        }

        /// <summary>
        /// Returns early when there is no transport data, which leaves every box flag as it was.
        /// Afterwards the divider flags depend on the three box flags, so the box flags must be set
        /// first.
        /// </summary>
        private void SetExpanderNoticeVisibility()
        {
            if (TransportDetailViewModel.TransportFullInfo == null)
                return;

            // transportNeutralisation
            var neutralization = TransportDetailViewModel.TransportFullInfo.Neutralization;
            if (neutralization != null)
            {
                // A company name means a named party carries out the neutralisation. Without a
                // name, the driver-performs text is shown and the name label is cleared.
                if (!string.IsNullOrEmpty(neutralization.CompanyName))
                {
                    PersonResponsibleForImplementationLabelText = TranslationsService.Translate("verantwortliche_fuer_durchfuehrung") + ":";

                    YouLabelText = neutralization.CompanyName;
                    if (neutralization.IsCurrentUser)
                    {
                        // Appended directly to the company name with no separator added here.
                        YouLabelText += TranslationsService.Translate("sie_anredepronom");
                    }
                }
                else
                {
                    PersonResponsibleForImplementationLabelText = TranslationsService.Translate("durch_den_fahrer_durchzufuehren");
                    YouLabelText = "";
                }

                // Visibility follows only the Required flag; the label texts above are filled in
                // either case.
                IsVisibleTransportNeutralisation = neutralization.Required;
            }

            // transportCustom
            IsVisibleTransportCustoms = TransportDetailViewModel.TransportFullInfo.CustomsRequired;

            // expanderLasi
            var transportMeilensteinWithLasiRequired = TransportDetailViewModel.TransportFullInfo.TransportMeilensteine?.FirstOrDefault(x => x.LoadSecurity != null && x.LoadSecurity.Required);
            if (transportMeilensteinWithLasiRequired != null)
            {
                // Remembered for the load-securing commands, which open this milestone's detail
                // view.
                _firstMilestoneWithUndocumentedLasiId = transportMeilensteinWithLasiRequired.Id;

                // Freight documents that count as uploaded hide the box, even when load securing
                // is required.
                IsVisibleTransportLasi = !HasUploadedFreightDocuments;
            }
            else
            {
                IsVisibleTransportLasi = false;
            }

            // dividers in box areas
            var boolsWithTrue = 0;
            if (IsVisibleTransportNeutralisation)
                boolsWithTrue++;
            if (IsVisibleTransportCustoms)
                boolsWithTrue++;
            if (IsVisibleTransportLasi)
                boolsWithTrue++;
            // Both dividers are reset first, so a re-run with fewer visible boxes hides dividers
            // that an earlier run showed.
            IsVisibleDivider1 = false;
            IsVisibleDivider2 = false;
            // Two visible boxes need one divider between them, and three need two. For example,
            // neutralisation and load securing visible with customs hidden gives a count of 2, so
            // only the first divider is shown. A count of 0 or 1 shows none.
            if (boolsWithTrue == 2)
                IsVisibleDivider1 = true;
            if (boolsWithTrue == 3)
            {
                IsVisibleDivider1 = true;
                IsVisibleDivider2 = true;
            }
        }
        #endregion

        #region methods for call GpsTrackingPage
        private async Task ShowGpsTrackingPage()
        {
            // Pushes the GPS tracking page with no init data.
            await CoreMethods.PushPageModel<GpsTrackingPageModel>(null, true, true);
        }
        #endregion

        #region methods for menu popup
        private async Task CloseGuestSession()
        {
            // Hands the closing of the guest session to GuestSession.Close.
            await GuestSession.Close();
        }
        #endregion
        #endregion
    }
}
