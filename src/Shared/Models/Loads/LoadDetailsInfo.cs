/*
 * Detail block of a load: contact, truck and trailer plates, loading points, export and import
 * duty partners, rail and ferry legs, and offloading points. Loading and offloading stops share
 * the LoadingPoint type and are told apart by the array that holds them.
 */
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.Loads.Details;

namespace GalroVex.Shared.Models.Loads
{
    public class LoadDetailsInfo
    {
        /// <summary>
        /// Written as Contact.Contact because, inside this namespace, a bare Contact resolves to
        /// the GalroVex.Shared.Models.Contact namespace before the type.
        /// </summary>
        public Contact.Contact Contact { get; set; }
        public string TruckLicensePlate { get; set; }
        public string TrailerLicensePlate { get; set; }
        public LoadingPoint[] LoadingPoints { get; set; }
        public Partner[] ExportDutyCompanies { get; set; }
        public Partner[] ExportDutyDocuments { get; set; }
        public RailOrFerry[] RailAndFerries { get; set; }
        public Partner[] ImportDutyCompanies { get; set; }
        public LoadingPoint[] OffloadingPoints { get; set; }
    }
}
