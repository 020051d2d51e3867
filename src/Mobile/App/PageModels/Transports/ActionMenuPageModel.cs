/*
 * A menu of five fixed entries with Ids 1 to 5; ActionMenu maps the selected entry's Id to one
 * navigation method. Init takes a TransportDetailViewModel and copies its TransportFullInfo and
 * ShowTrailerCheckOk, which the navigation methods pass to the next page as init data. Each
 * navigation method runs on the main thread: it first calls Close to remove the menu, then pushes
 * the target page model. Every method except the trailer-documents one then logs two analytics
 * events keyed by the transport's PositionsNummer.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class ActionMenuPageModel : BasePageModel
    {
        #region Fields
        /// <summary>
        /// Starts as an empty collection so InitActionMenuItems, called from the constructor, can
        /// add to it directly. Add changes the list in place and raises no PropertyChanged; only
        /// replacing the whole list notifies.
        /// </summary>
        private List<ActionMenuItem> _actionMenuItems = [];
        private TransportDetailViewModel _transportDetailViewModel;
        private LeistungStorylineResponse _transportFullInfo;

        /// <summary>
        /// Copied in Init and passed to the trailer check page as the second element of its init
        /// array.
        /// </summary>
        private bool _showTrailerCheckOk;
        #endregion

        #region Properties
        private string _cancelLabelText;
        public string CancelLabelText
        {
            get => _cancelLabelText;
            set
            {
                if (string.Equals(_cancelLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _cancelLabelText = value;
                RaisePropertyChanged(nameof(CancelLabelText));
            }
        }

        public List<ActionMenuItem> ActionMenuItems
        {
            get => _actionMenuItems;
            set
            {
                // List<T> uses reference equality, so assigning a different list with the same
                // items still raises PropertyChanged.
                if (Equals(_actionMenuItems, value))
                {
                    return;
                }
                _actionMenuItems = value;
                RaisePropertyChanged(nameof(ActionMenuItems));
            }
        }

        private ICommand _actionMenuCommand;
        public ICommand ActionMenuCommand
        {
            get => _actionMenuCommand;
            set
            {
                if (Equals(_actionMenuCommand, value))
                {
                    return;
                }
                _actionMenuCommand = value;
                RaisePropertyChanged(nameof(ActionMenuCommand));
            }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }
        #endregion

        #region Constructors & destructors

        public ActionMenuPageModel()
        {
            // The command parameter is passed on unchanged; ActionMenu expects it to be an
            // ActionMenuItem.
            ActionMenuCommand = new Command(x => ActionMenu(x));
            CloseCommand = new Command(Close);

            // Titles are translated once, during construction; no shown code translates them again
            // later.
            InitActionMenuItems();
        }
        public override void Init(object initData)
        {
            base.Init(initData);
            // The as-cast gives null for any other type, and the next line then throws a
            // NullReferenceException, so Init requires a TransportDetailViewModel.
            _transportDetailViewModel = initData as TransportDetailViewModel;
            _transportFullInfo = _transportDetailViewModel.TransportFullInfo;
            _showTrailerCheckOk = _transportDetailViewModel.ShowTrailerCheckOk;
        }
        #endregion

        #region Methods
        protected override void PreinitializeTranslations()
        {
            base.PreinitializeTranslations();

            CancelLabelText = TranslationsService.Translate("abbrechen");
        }

        /// <summary>
        /// Initialize the action menu item list
        /// </summary>
        private void InitActionMenuItems()
        {
            // overview of trailer documents
            var actionMenuItem1 = new ActionMenuItem { Id = 1, Title = TranslationsService.Translate("trailerdokumente"), Icon = "trailer_documents" };
            ActionMenuItems.Add(actionMenuItem1);

            // trailer check
            var actionMenuItem2 = new ActionMenuItem { Id = 2, Title = TranslationsService.Translate("trailercheck"), Icon = "trailercheck" };
            ActionMenuItems.Add(actionMenuItem2);

            // load securing
            var actionMenuItem3 = new ActionMenuItem { Id = 3, Title = TranslationsService.Translate("ladungssicherung_"), Icon = "load_securing" };
            ActionMenuItems.Add(actionMenuItem3);

            // damage to goods
            var actionMenuItem4 = new ActionMenuItem { Id = 4, Title = TranslationsService.Translate("warenschaden"), Icon = "damage_to_goods" };
            ActionMenuItems.Add(actionMenuItem4);

            // optional documents
            var actionMenuItem5 = new ActionMenuItem { Id = 5, Title = TranslationsService.Translate("optionale_dokumente_uebermitteln"), Icon = "optional_documents" };
            ActionMenuItems.Add(actionMenuItem5);
        }

        /// <summary>
        /// Navigates to the corresponding page when clicking on an action menu entry
        /// </summary>
        private void ActionMenu(object selected)
        {
            // The hard cast throws if the parameter is not an ActionMenuItem.
            var item = (ActionMenuItem)selected;

            // These Ids must match the ones assigned in InitActionMenuItems. An Id outside 1 to 5
            // matches no case, so nothing happens.
            switch (item.Id)
            {
                case 1:
                {
                    NavigateToTrailerDocuments();
                    break;
                }
                case 2:
                {
                    NavigateToTrailerCheck();
                    break;
                }
                case 3:
                {
                    NavigateToLoadSecuring();
                    break;
                }
                case 4:
                {
                    NavigateToDamageToGoods();
                    break;
                }
                case 5:
                {
                    NavigateToOptionalDocuments();
                    break;
                }
            }
        }

        private void NavigateToTrailerDocuments()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close menu
                Close();

                // Close returns void and is not awaited, so the push starts without waiting for
                // the menu pop to finish. This page receives the storyline response on its own,
                // not inside an array.
                var data = _transportFullInfo;

                await this.CoreMethods.PushPageModel<TrailerDocumentsPageModel>(data);
            });
        }

        private void NavigateToTrailerCheck()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close menu
                Close();

                // TrailercheckPageModel receives the elements in this order: index 0 is the
                // transport info and index 1 is the trailer-check flag.
                var data = new object[] { _transportFullInfo, _showTrailerCheckOk};

                await this.CoreMethods.PushPageModel<TrailercheckPageModel>(data);

                // log firebase events
                Analytics.LogFirebaseEventWGSOpenDocument(
                    document: "trailer_check",
                    access: FirebaseEventValues.TriggerScreen.actions_menu,
                    positionNumber: _transportFullInfo.PositionsNummer);

                // Both events are logged only after the push has completed; if the push throws,
                // neither is logged.
                Analytics.LogFirebaseEventScreenViewTrailerCheck(
                    screenName: "trailer_check", 
                    screenClass: FirebaseEventValues.TriggerScreen.transports, 
                    positionNumber: _transportFullInfo.PositionsNummer);
            });
        }

        private void NavigateToLoadSecuring()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close menu
                Close();

                // The three document pages all get the same two-element shape: index 0 is
                // LeistungsId and index 1 is the full info. A null _transportFullInfo throws here,
                // inside the dispatched lambda.
                var data = new object[] { _transportFullInfo.LeistungsId, _transportFullInfo };

                await this.CoreMethods.PushPageModel<LasiPageModel>(data);

                // log firebase events
                Analytics.LogFirebaseEventWGSOpenDocument(
                    document: "document_load_securing",
                    access: FirebaseEventValues.TriggerScreen.actions_menu,
                    positionNumber: _transportFullInfo.PositionsNummer);

                Analytics.LogFirebaseEventScreenViewDocuments(
                    screenName: FirebaseEventValues.EventValue.report_load_securing,
                    screenClass: FirebaseEventValues.TriggerScreen.transports,
                    positionNumber: _transportFullInfo.PositionsNummer);
            });
        }

        private void NavigateToDamageToGoods()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close menu
                Close();

                var data = new object[] { _transportFullInfo.LeistungsId, _transportFullInfo };

                // Same flow as load securing, but it pushes WaschPageModel and logs the
                // goods-damage values.
                await this.CoreMethods.PushPageModel<WaschPageModel>(data);

                // log firebase events
                Analytics.LogFirebaseEventWGSOpenDocument(
                    document: "document_good_damage", 
                    access: FirebaseEventValues.TriggerScreen.actions_menu,
                    positionNumber: _transportFullInfo.PositionsNummer);

                Analytics.LogFirebaseEventScreenViewDocuments(
                    screenName: FirebaseEventValues.EventValue.report_goods_damage,
                    screenClass: FirebaseEventValues.TriggerScreen.transports,
                    positionNumber: _transportFullInfo.PositionsNummer);
            });
        }

        private void NavigateToOptionalDocuments()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Close menu
                Close();

                var data = new object[] { _transportFullInfo.LeistungsId, _transportFullInfo };

                // Same flow again, this time for OptionalDocumentsPageModel with the
                // optional-document event values.
                await this.CoreMethods.PushPageModel<OptionalDocumentsPageModel>(data);

                // log firebase events
                Analytics.LogFirebaseEventWGSOpenDocument(
                    document: "document_optional",
                    access: FirebaseEventValues.TriggerScreen.actions_menu,
                    positionNumber: _transportFullInfo.PositionsNummer);

                Analytics.LogFirebaseEventScreenViewDocuments(
                    screenName: FirebaseEventValues.EventValue.report_optional_documents,
                    screenClass: FirebaseEventValues.TriggerScreen.transports,
                    positionNumber: _transportFullInfo.PositionsNummer);
            });
        }

        /// <summary>
        /// Pops this menu (pushed modally); the navigation methods rely on it removing this menu.
        /// </summary>
        private void Close()
        {
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // The single true argument is the only difference from the parameterless pop in
                // ContactPageModel.
                await this.CoreMethods.PopPageModel(true);
            });
        }
        #endregion
    }
}
