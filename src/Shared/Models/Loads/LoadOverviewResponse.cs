/*
 * Summary row of a load, with dates, org unit, partner and position numbers, first and last stop
 * with country codes, plates, document and check-in status, and ids.
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Loads
{
    public class LoadOverviewResponse
    {
        public DateTime LoadingDate { get; set; }
        public DateTime UnloadingDate { get; set; }
        public string OrgUnit { get; set; }
        public long? PartnerNumber { get; set; }
        public string PositionNumber { get; set; }
        public string FirstLoadingPoint { get; set; }
        public string LastOffloadingPoint { get; set; }
        public string FirstLoadingPointCountryCode { get; set; }
        public string LastOffloadingPoinCountryCode { get; set; }
        public string TruckLicensePlate { get; set; }
        public string TrailerLicensePlate { get; set; }
        public DocumentStatus DocumentStatus { get; set; }
        public CheckInStatus CheckInStatus { get; set; }
        public string LoadId { get; set; }
        public string GpmPersonGuid { get; set; }
        public Guid? ServiceId { get; set; }

        /// <summary>
        /// Built on each read from the plates, end stops and position number, then lowercased; null
        /// parts become empty. For example, trailer "XY-1", truck null, "Berlin", "Wien" and "P9"
        /// give "xy-1  berlin wien p9". Serializers that honor IgnoreDataMember, Json.NET among
        /// them, skip it.
        /// </summary>
        [IgnoreDataMember]
        public string FullTextSearchTerm =>
            $"{TrailerLicensePlate} {TruckLicensePlate} {FirstLoadingPoint} {LastOffloadingPoint} {PositionNumber}".ToLowerInvariant();
    }
}
