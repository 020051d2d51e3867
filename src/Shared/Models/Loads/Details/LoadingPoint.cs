/*
 * One stop of a load, with its type, partner and address, planned date, order number and info. It
 * also lists the cargo lines, neutralization companies and pallet exchanges, and holds the stop's
 * LoadingStatus from the Qsv models along with a QsId string.
 */
using GalroVex.Shared.Models.Qsv;

namespace GalroVex.Shared.Models.Loads.Details
{
    public class LoadingPoint
    {
        public LoadingPointType LoadingPointType { get; set; }
        public Partner Partner { get; set; }
        public string ReverseGeocodingString { get; set; }
        /// <summary>
        /// Null when no date is planned; DateTime? keeps that case apart from a real date.
        /// </summary>
        public DateTime? PlannedDate { get; set; }
        public string OrderNumber { get; set; }
        public string Info { get; set; }
        public CargoDetails[] Cargoes { get; set; }
        public Partner[] NeutralizationCompanies { get; set; }
        public PalletExchange[] PalletExchange { get; set; }
        public LoadingStatus LoadingStatus { get; set; }
        public string QsId { get; set; }
    }
}
