/*
 * Shows an array of service responses handed over by the transports overview page and lets the
 * user pick one to load its transport details. Init must receive both the array and the overview
 * page model before the command runs, because the command forwards the selection to that page
 * model.
 */
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Transports;
using System.Windows.Input;

namespace GalroVex.Mobile.App.PageModels.Transports
{
    public class TransportsMissingTimerangeOverviewPageModel : BasePageModel
    {
        TransportsOverviewPageModel _transportsOverviewPageModel;
        NamServiceResponse[] _missingTimerangeNamServices;
        ICommand _fetchTransportDetailsCommand;

        public NamServiceResponse[] MissingTimerangeNamServices
        {
            get => _missingTimerangeNamServices;
            set
            {
                // The static object Equals compares these arrays by reference, so assigning a
                // different array with the same contents still raises the change notification.
                if (Equals(_missingTimerangeNamServices, value))
                    return;
                _missingTimerangeNamServices = value;
                RaisePropertyChanged();
            }
        }

        public ICommand FetchTransportDetailsCommand
        {
            get => _fetchTransportDetailsCommand;
            set
            {
                if (Equals(_fetchTransportDetailsCommand, value))
                    return;
                _fetchTransportDetailsCommand = value;
                RaisePropertyChanged();
            }
        }

        public TransportsMissingTimerangeOverviewPageModel()
        {
            // The command parameter arrives untyped and is passed on unchanged.
            FetchTransportDetailsCommand = new Command(async (leistungsId) => await FetchTransportDetails(leistungsId));
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                // Expects an object array holding the responses at index 0 and the overview page
                // model at index 1; other shapes throw.
                var initDataArgs = initData as object[];

                MissingTimerangeNamServices = (NamServiceResponse[])initDataArgs[0];
                _transportsOverviewPageModel = (TransportsOverviewPageModel)initDataArgs[1];
            }
        }

        protected override void PreinitializeTranslations()
        {
            base.PreinitializeTranslations();

            Title = TranslationsService.Translate("transporte");
        }

        public async Task FetchTransportDetails(object selectedLeistungId)
        {
            // Fails with a null reference if Init got no data.
            await _transportsOverviewPageModel.FetchTransportDetails(selectedLeistungId, true);
        }
    }
}
