/*
 * Lists search results in summary form. SearchOverviewRequest wraps the Search criteria in an
 * authenticated request. Each SearchOverviewResponse carries an id, load date, vehicle, load type
 * and stations as LoadingPointOverview. Unlike the details response it has no contact, cargo,
 * weight, time or unload date, and Distance is int? rather than long?.
 */
using System;
using System.Web;
using GalroVex.Shared.Models.Search.Details;

namespace GalroVex.Shared.Models.Search
{
    public class SearchOverviewRequest : AuthRequest
    {
        public Search Criteria { get; set; }
    }

    public class SearchOverviewResponse
    {
        public string SearchId { get; set; }
        public DateTime? LoadDate { get; set; }
        public string VehicleType { get; set; }
        public string VehicleBody { get; set; }
        public int? Distance { get; set; }
        public string LoadType { get; set; }
        public LoadingPointOverview MainLoadingStation { get; set; }
        public LoadingPointOverview MainUnloadingStation { get; set; }
        public LoadingPointOverview[] LoadingStations { get; set; }
        public LoadingPointOverview[] UnloadingStations { get; set; }
    }
}
