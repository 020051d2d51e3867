/*
 * Mail content for a quality report: contact, position and partner numbers, plates, loading and
 * offloading addresses, order number and point type.
 */
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.Loads.Details;

namespace GalroVex.Shared.Models.Qsv
{
    public class QualityReportMessage
    {
        public Contact.Contact Contact { get; set; }
        public string PositionNumber { get; set; }
        /// <summary>
        /// A string here, whereas the load models hold PartnerNumber as long?, so values must be
        /// converted when moving between them.
        /// </summary>
        public string PartnerNumber { get; set; }
        public string TruckLicensePlate { get; set; }
        public string TrailerLicensePlate { get; set; }
        public Address LoadingPointAddress { get; set; }
        public Address OffloadingPointAddress { get; set; }
        public string OrderNumber { get; set; }
        public PointType PointType { get; set; }
    }
}
