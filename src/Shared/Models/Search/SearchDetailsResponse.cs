/*
 * Fetches the full details of one search result. SearchDetailsRequest is an authenticated request
 * naming the SearchId. SearchDetailsResponse returns dates, vehicle, distance and time, contact,
 * cargo list, effective weight, load type, and the main loading and unloading stations next to the
 * full station arrays, all as LoadingPointDetails. Every value-type property is nullable, so a
 * missing value stays null instead of zero.
 */
using System;
using System.Web;
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.Loads;
using GalroVex.Shared.Models.Search.Details;

namespace GalroVex.Shared.Models.Search
{
    public class SearchDetailsRequest : AuthRequest
    {
        public string SearchId { get; set; }
    }

    public class SearchDetailsResponse
    {
        public string SearchId { get; set; }
        public DateTime? LoadDate { get; set; }
        public string VehicleType { get; set; }
        public string VehicleBody { get; set; }
        public long? Distance { get; set; }
        public long? Time { get; set; }
        public Shared.Models.Contact.Contact Contact { get; set; }
        public DateTime? UnloadDate { get; set; }
        public CargoOverview[] Cargoes { get; set; }
        public decimal? EffectiveWeight { get; set; }
        public string LoadType { get; set; }
        public LoadingPointDetails MainLoadingStation { get; set; }
        public LoadingPointDetails MainUnloadingStation { get; set; }
        public LoadingPointDetails[] LoadingStations { get; set; }
        public LoadingPointDetails[] UnloadingStations { get; set; }
    }
}
