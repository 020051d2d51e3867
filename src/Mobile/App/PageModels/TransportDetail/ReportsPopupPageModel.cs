/*
 * Shows a popup of transport report actions (trailer OK, trailer damage, load securing, goods
 * damage, optional documents) and sends the driver to the matching page. Init unpacks a positional
 * object array into fields, and whether a milestone detail was passed decides if the three
 * document actions are visible. Each command pushes its page model with some of those fields, logs
 * an analytics screen-view event keyed by the transport's position number, and then awaits the
 * inherited Close. Init must run before any command, because the commands read the fields Init
 * sets.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.PageModels.TransportDetail
{
    public class ReportsPopupPageModel : PopupBasePageModel
    {
        /// <summary>
        /// Starts as true, so the trailer-OK action is visible until Init overwrites it from the
        /// first element of the init array.
        /// </summary>
        private bool _isVisibleTrailerCheckOk = true;
        /// <summary>
        /// Set only by Init and passed unchanged as the first parameter to every target page model.
        /// </summary>
        private string _leistungId;
        private LeistungStorylineResponse _transportFullInfo;
        /// <summary>
        /// Null or non-null here is the only thing Init uses to choose the visibility of the three
        /// document actions. Only the two trailer-check pages receive it.
        /// </summary>
        private MilestoneDetail _milestoneDetail;
        private bool _isVisibleLoadSecuring;
        private bool _isVisibleDamageToGoods;
        private bool _isVisibleOptionalDocuments;
        private string _damageText;
        private string _lasiText;
        private string _waschText;
        private string _optionalText;
        private ICommand _openTrailerOkReportCommand;
        private ICommand _openTrailerDamagedReportCommand;
        private ICommand _openLoadSecuringCommand;
        private ICommand _openDamageToGoodsCommand;
        private ICommand _openOptionalDocumentsCommand;
        private ICommand _closeCommand;

        /// <summary>
        /// Every property setter here returns early when the value is unchanged, so
        /// RaisePropertyChanged fires only on a real change and bindings are not refreshed
        /// needlessly.
        /// </summary>
        public bool IsVisibleTrailerCheckOk
        {
            get => _isVisibleTrailerCheckOk;

            set
            {
                if (_isVisibleTrailerCheckOk == value)
                {
                    return;
                }

                _isVisibleTrailerCheckOk = value;
                RaisePropertyChanged();
            }
        }

        public bool IsVisibleLoadSecuring
        {
            get => _isVisibleLoadSecuring;

            set
            {
                if (_isVisibleLoadSecuring == value)
                {
                    return;
                }

                _isVisibleLoadSecuring = value;
                RaisePropertyChanged();
            }
        }

        public bool IsVisibleDamageToGoods
        {
            get => _isVisibleDamageToGoods;

            set
            {
                if (_isVisibleDamageToGoods == value)
                {
                    return;
                }

                _isVisibleDamageToGoods = value;
                RaisePropertyChanged();
            }
        }

        public bool IsVisibleOptionalDocuments
        {
            get => _isVisibleOptionalDocuments;

            set
            {
                if (_isVisibleOptionalDocuments == value)
                {
                    return;
                }

                _isVisibleOptionalDocuments = value;
                RaisePropertyChanged();
            }
        }

        public string DamageText
        {
            get => _damageText;
            set
            {
                // Ordinal comparison is an exact, case-sensitive match, and two nulls count as
                // equal. Setting null twice therefore raises the change notification once.
                if (string.Equals(_damageText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _damageText = value;
                RaisePropertyChanged();
            }
        }

        public string LasiText
        {
            get => _lasiText;
            set
            {
                if (string.Equals(_lasiText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _lasiText = value;
                RaisePropertyChanged();
            }
        }

        public string WaschText
        {
            get => _waschText;
            set
            {
                if (string.Equals(_waschText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _waschText = value;
                RaisePropertyChanged();
            }
        }

        public string OptionalText
        {
            get => _optionalText;
            set
            {
                if (string.Equals(_optionalText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _optionalText = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenTrailerOkReportCommand
        {
            get => _openTrailerOkReportCommand;
            set
            {
                // The static object.Equals accepts null on either side, so clearing or first
                // assigning a command does not throw.
                if (Equals(_openTrailerOkReportCommand, value))
                {
                    return;
                }

                _openTrailerOkReportCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenTrailerDamagedReportCommand
        {
            get => _openTrailerDamagedReportCommand;
            set
            {
                if (Equals(_openTrailerDamagedReportCommand, value))
                {
                    return;
                }

                _openTrailerDamagedReportCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenLoadSecuringCommand
        {
            get => _openLoadSecuringCommand;
            set
            {
                if (Equals(_openLoadSecuringCommand, value))
                {
                    return;
                }

                _openLoadSecuringCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenDamageToGoodsCommand
        {
            get => _openDamageToGoodsCommand;
            set
            {
                if (Equals(_openDamageToGoodsCommand, value))
                {
                    return;
                }

                _openDamageToGoodsCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenOptionalDocumentsCommand
        {
            get => _openOptionalDocumentsCommand;
            set
            {
                if (Equals(_openOptionalDocumentsCommand, value))
                {
                    return;
                }

                _openOptionalDocumentsCommand = value;
                RaisePropertyChanged();
            }
        }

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
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Labels are translated once, at construction, so they keep the language active at that
        /// moment. Each command wraps one private async method and is created only here.
        /// </summary>
        public ReportsPopupPageModel()
        {
            OkText = TranslationsService.Translate("trailer_in_ordnung");
            
            DamageText = TranslationsService.Translate("trailerschaden_melden");

            LasiText = TranslationsService.Translate("ladungssicherung_fotografieren");

            WaschText = TranslationsService.Translate("warenschaden_melden");

            OptionalText = TranslationsService.Translate("optionale_dokumente_uebermitteln");
            
            OpenTrailerOkReportCommand = new Command(async () => await OpenTrailerOkReport());

            OpenTrailerDamagedReportCommand = new Command(async () => await OpenTrailerDamagedReport());

            OpenLoadSecuringCommand = new Command(async () => await OpenLoadSecuring());

            OpenDamageToGoodsCommand = new Command(async () => await OpenDamageToGoods());

            OpenOptionalDocumentsCommand = new Command(async () => await OpenOptionalDocuments());

            CloseCommand = new Command(async () => await Close());
        }

        /// <summary>
        /// initData must be an object[] whose elements are, in order, a bool, a string, a
        /// MilestoneDetail and a LeistungStorylineResponse. A non-array gives null from the
        /// as-cast, and indexing it throws. A null or non-bool first element or a wrong type
        /// elsewhere throws on the cast. The last two elements may be null.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            var objects = initData as object[];

            IsVisibleTrailerCheckOk = (bool)objects[0];
            _leistungId = (string)objects[1];
            _milestoneDetail = (MilestoneDetail)objects[2];
            _transportFullInfo = (LeistungStorylineResponse)objects[3];

            // Example: with a MilestoneDetail passed, evenRelation is true and all three flags
            // become false, leaving only the trailer-check actions. With null passed, all three
            // become true.
            var evenRelation = _milestoneDetail != null;
            
            IsVisibleLoadSecuring = !evenRelation;

            IsVisibleDamageToGoods = !evenRelation;

            IsVisibleOptionalDocuments = !evenRelation;
        }

        /// <summary>
        /// Forwards a three-element array (id, milestone, storyline). TrailercheckOkPageModel must
        /// read it in that order. The push finishes before the event is logged, and the popup
        /// closes last.
        /// </summary>
        private async Task OpenTrailerOkReport()
        {
            var parameters = new object[]
            {
                _leistungId,
                _milestoneDetail,
                _transportFullInfo,
            };

            await CoreMethods.PushPageModel<TrailercheckOkPageModel>(parameters);

            // Reads PositionsNummer from _transportFullInfo, so a null storyline from Init throws
            // here, after the page has already been pushed and before Close runs.
            GalroVex.Mobile.App.Helpers.Analytics.LogFirebaseEventScreenViewTrailerCheck("report_trailer_ok", "transports", _transportFullInfo.PositionsNummer);

            await Close();
        }

        /// <summary>
        /// Same sequence as the OK report, with the same three-element array, but pushes the damage
        /// page and logs a different event name.
        /// </summary>
        private async Task OpenTrailerDamagedReport()
        {
            var parameters = new object[]
            {
                _leistungId,
                _milestoneDetail,
                _transportFullInfo,
            };

            await CoreMethods.PushPageModel<TrailercheckDamagePageModel>(parameters);

            GalroVex.Mobile.App.Helpers.Analytics.LogFirebaseEventScreenViewTrailerCheck("report_trailer_damaged", "transports", _transportFullInfo.PositionsNummer);

            await Close();
        }

        /// <summary>
        /// Forwards only id and storyline, without the milestone. The array shape differs from the
        /// trailer-check pages, so LasiPageModel reads the storyline at index 1.
        /// </summary>
        private async Task OpenLoadSecuring()
        {
            var parameters = new object[]
            {
                _leistungId,
                _transportFullInfo,
            };

            await CoreMethods.PushPageModel<LasiPageModel>(parameters);

            // The document actions log through the documents event helper, not the trailer-check
            // one.
            GalroVex.Mobile.App.Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_load_securing", "transports", _transportFullInfo.PositionsNummer);

            await Close();
        }

        /// <summary>
        /// Bound to the action labelled from the goods-damage key in the constructor, and it opens
        /// WaschPageModel with the two-element id and storyline array.
        /// </summary>
        private async Task OpenDamageToGoods()
        {
            var parameters = new object[]
            {
                _leistungId,
                _transportFullInfo,
            };

            await CoreMethods.PushPageModel<WaschPageModel>(parameters);

            GalroVex.Mobile.App.Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_goods_damage", "transports", _transportFullInfo.PositionsNummer);

            await Close();
        }

        /// <summary>
        /// Sends the same two-element array as the other document actions and follows the same
        /// push, log and Close order.
        /// </summary>
        private async Task OpenOptionalDocuments()
        {
            var parameters = new object[]
            {
                _leistungId,
                _transportFullInfo,
            };

            await CoreMethods.PushPageModel<OptionalDocumentsPageModel>(parameters);

            GalroVex.Mobile.App.Helpers.Analytics.LogFirebaseEventScreenViewDocuments("report_optional_documents", "transports", _transportFullInfo.PositionsNummer);

            await Close();
        }
    }
}
