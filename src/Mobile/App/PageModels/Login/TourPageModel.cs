/*
 * Guided-tour page model. The constructor builds five fixed tour cells, each with a photo name, a
 * translated title, a translated description and the title's translation key. It exposes them in
 * order as TourItems, with Position as the current index. PostInitializeTranslations sets only the
 * page title; the cell texts are resolved once, at construction.
 */
using System.Collections.Generic;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class TourPageModel : BasePageModel
    {
        #region Private Variables

        /// <summary>
        /// Starts as an empty list, so TourItems is not null before the constructor replaces it.
        /// </summary>
        private List<TourCellViewModel> _tourItems = new List<TourCellViewModel>();
        private TourCellViewModel _orderOverviewTourCell1;
        private TourCellViewModel _orderOverviewTourCell2;
        private TourCellViewModel _orderOverviewTourCell3;
        private TourCellViewModel _orderOverviewTourCell4;
        private TourCellViewModel _orderOverviewTourCell5;
        /// <summary>
        /// Current index into TourItems. It starts at 0 and is not changed by this class.
        /// </summary>
        private int _position;

        #endregion

        #region Properties

        /// <summary>
        /// This and the other four cell properties are private and are read only here, to build
        /// TourItems.
        /// </summary>
        private TourCellViewModel OrderOverviewTourCell1
        {
            get => _orderOverviewTourCell1;
            set
            {
                if (Equals(_orderOverviewTourCell1, value))
                    return;

                _orderOverviewTourCell1 = value;

                RaisePropertyChanged(nameof(OrderOverviewTourCell1));
            }
        }

        private TourCellViewModel OrderOverviewTourCell2
        {
            get => _orderOverviewTourCell2;
            set
            {
                if (Equals(_orderOverviewTourCell2, value))
                    return;

                _orderOverviewTourCell2 = value;

                RaisePropertyChanged(nameof(OrderOverviewTourCell2));
            }
        }

        private TourCellViewModel OrderOverviewTourCell3
        {
            get => _orderOverviewTourCell3;
            set
            {
                if (Equals(_orderOverviewTourCell3, value))
                    return;

                _orderOverviewTourCell3 = value;

                RaisePropertyChanged(nameof(OrderOverviewTourCell3));
            }
        }

        private TourCellViewModel OrderOverviewTourCell4
        {
            get => _orderOverviewTourCell4;
            set
            {
                if (Equals(_orderOverviewTourCell4, value))
                    return;

                _orderOverviewTourCell4 = value;

                RaisePropertyChanged(nameof(OrderOverviewTourCell4));
            }
        }

        private TourCellViewModel OrderOverviewTourCell5
        {
            get => _orderOverviewTourCell5;
            set
            {
                if (Equals(_orderOverviewTourCell5, value))
                    return;

                _orderOverviewTourCell5 = value;

                RaisePropertyChanged(nameof(OrderOverviewTourCell5));
            }
        }

        public int Position
        {
            get => _position;
            set
            {
                if (_position == value)
                    return;

                _position = value;

                RaisePropertyChanged(nameof(Position));
            }
        }

        public List<TourCellViewModel> TourItems
        {
            get => _tourItems;
            set
            {
                // Uses reference equality, so any new list instance raises PropertyChanged even if
                // its items match. Adding to or removing from the current list raises nothing.
                if (Equals(_tourItems, value))
                    return;

                _tourItems = value;

                RaisePropertyChanged(nameof(TourItems));
            }
        }

        #endregion

        public TourPageModel()
        {
            // Each cell's text is translated once here. A later language change does not update
            // the cells, because PostInitializeTranslations resets only the title.
            TopHorizontalLineVisible = true;
            // The description is two translations joined by a space, with a period added at the
            // end.
            OrderOverviewTourCell1 = new TourCellViewModel
            {
                Photo = "demo_welcome",
                Title = TranslationsService.Translate("herzlich_willkommne"),
                Description = TranslationsService.Translate("ihnen_zugang_ladungsangebot") + " " + TranslationsService.Translate("kommen_schneller_geld") + ".",
                TitleTranslationKey = "herzlich_willkommne"
            };
            // Uses the Translate overload that takes several keys and a separator, here a single
            // space.
            OrderOverviewTourCell2 = new TourCellViewModel
            {
                Photo = "demo_orders",
                Title = TranslationsService.Translate("auftragsuebersicht"),
                Description = TranslationsService.Translate(new[] { "finden_beauftragte_durchgefuehrte_transporte", "erledigen_abrechnung_wenigen_klicks" }, " "),
                TitleTranslationKey = "auftragsuebersicht"
            };
            // If this translation returns null, the description falls back to an empty string.
            // This is the only cell with that fallback.
            OrderOverviewTourCell3 = new TourCellViewModel
            {
                Photo = "demo_documents",
                Title = TranslationsService.Translate("frachtdokumente_upload"),
                Description = TranslationsService.Translate("laden_bequem_benoetigten_dokumente_transportauftrages") ?? "",
                TitleTranslationKey = "frachtdokumente_upload"
            };
            // The two translated sentences are joined with a space, with no period added.
            OrderOverviewTourCell4 = new TourCellViewModel
            {
                Photo = "demo_checkin",
                Title = TranslationsService.Translate("auftragsstatus"),
                Description = TranslationsService.Translate("melden_ihren_be_entladestatus_app") + " " + TranslationsService.Translate("damit_koennen_fahrzeuge_effektiver_eingeplant"),
                TitleTranslationKey = "auftragsstatus"
            };
            OrderOverviewTourCell5 = new TourCellViewModel
            {
                Photo = "demo_contact",
                Title = TranslationsService.Translate("ihr_direkter_draht"),
                Description = TranslationsService.Translate("haben_sie_fragen") + " " + TranslationsService.Translate("kontaktieren_laenderspezialisten"),
                TitleTranslationKey = "ihr_direkter_draht"
            };

            // The order of this list is the order in which the tour shows the cells, and Position
            // 0 is the welcome cell.
            TourItems = new List<TourCellViewModel>
            {
                OrderOverviewTourCell1,
                OrderOverviewTourCell2,
                OrderOverviewTourCell3,
                OrderOverviewTourCell4,
                OrderOverviewTourCell5
            };
        }

        protected override void PostInitializeTranslations()
        {
            // Sets only the page title.
            Title = TranslationsService.Translate("guided_tour");
        }
    }
}
