using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GalroVex.Shared.Models.Search
{
    /// <summary>
    /// Reports cargo damage for one transport order; the fields up to GpsLongitude match
    /// TrailerCheckDataRequest.
    /// </summary>
    public class TrailerCheckCargoDamageDataRequest : AuthRequest
    {
        /// <summary>
        /// Internal transport order id to identify the transport order
        /// </summary>
        public string TransportOrderId { get; set; }
        /// <summary>
        /// Trailer licence plate of the transport order
        /// </summary>
        public string TrailerLicensePlate { get; set; }
        /// <summary>
        /// Partner number of trucking company
        /// </summary>
        public long? PartnerNumber { get; set; }
        /// <summary>
        /// Positionnumber of the transport order
        /// </summary>
        public string Positionnumber { get; set; }
        /// <summary>
        /// GPS latitude coordinate of the location
        /// </summary>
        public double? GpsLatitude { get; set; }
        /// <summary>
        /// GPS longitude coordinate of the location
        /// </summary>
        public double? GpsLongitude { get; set; }
        /// <summary>
        /// A single damage type per request, which differs from the list of DamageReports in
        /// TrailerCheckDataRequest.
        /// </summary>
        public CargoDamageReport CargoDamageReport { get; set; }
        public string Email { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Kept as a string, so the client chooses the time format it sends.
        /// </summary>
        public string Timestamp { get; set; }
    }

    public class CargoDamageReport
    {
        public CargoDamageType CargoDamageType { get; set; }
        /// <summary>
        /// Each picture is sent inline as base64, so the request size grows with the number of
        /// photos.
        /// </summary>
        public List<TrailerCheckPicture> Pictures { get; set; }

    }

    public class TrailerCheckDataRequest : AuthRequest
    {
        /// <summary>
        /// Internal transport order id to identify the transport order
        /// </summary>
        public string TransportOrderId { get; set; }
        /// <summary>
        /// Trailer licence plate of the transport order
        /// </summary>
        public string TrailerLicensePlate { get; set; }
        /// <summary>
        /// Partner number of trucking company
        /// </summary>
        public long? PartnerNumber { get; set; }
        /// <summary>
        /// Positionnumber of the transport order
        /// </summary>
        public string Positionnumber { get; set; }
        /// <summary>
        /// GPS latitude coordinate of the location
        /// </summary>
        public double? GpsLatitude { get; set; }
        /// <summary>
        /// GPS longitude coordinate of the location
        /// </summary>
        public double? GpsLongitude { get; set; }
        /// <summary>
        /// Street name of the address
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// Zipcode of the address
        /// </summary>
        public string ZipCode { get; set; }
        /// <summary>
        /// City of the address
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Country code of the address
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Checkpoint remarks, will currently only be displayed in Moonboard, not in Seltarel.
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// Use this option if there is damage in the cargo
        /// </summary>
        public bool IsDamage { get; set; } = false;
        /// <summary>
        /// Defaults to true, so a check that never sets this asks for the transport to go on.
        /// </summary>
        public bool ContinueTransport { get; set; } = true;
        public bool IsDepot { get; set; }
        /// <summary>
        /// OkReport and DamageReports are separate, so a check can carry pictures for the OK case,
        /// for damage, or for both.
        /// </summary>
        public OkReport OkReport { get; set; }
        public List<DamageReport> DamageReports { get; set; }
    }

    public class OkReport
    {
        /// <summary>
        /// Pictures of a check with no damage found, each base64 in Data.
        /// </summary>
        public List<TrailerCheckPicture> Pictures { get; set; }

    }

    public class TrailerCheckPicture
    {
        /// <summary>
        /// Base64 encoded string of the picture
        /// </summary>
        public string Data { get; set; }        
    }

    /// <summary>
    /// One entry per damage type, each with its own pictures.
    /// </summary>
    public class DamageReport
    {
        public DamageType DamageType { get; set; }
        public List<TrailerCheckPicture> Pictures { get; set; }
    }
}
