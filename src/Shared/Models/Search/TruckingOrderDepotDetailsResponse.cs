/*
 * Request and response for one depot trip of a trucking order. The request names the trip, its
 * transport order and an optional partner number. The response returns the action, date, vehicle
 * plates, contact partner, the depot with its address, and trailer-check data. The four
 * trailer-check fields reach the JSON only for one Action value, through the private flag and the
 * ShouldSerialize methods below.
 */
using System;
using System.Web;

namespace GalroVex.Shared.Models.Search
{
    public class TruckingOrderDepotDetailsRequest : AuthRequest
    {
        /// <summary>
        /// Predefined by Seltarel (xeFV24). This is a unique Id.
        /// </summary>
        public string DepotfahrtId { get; set; }
        /// <summary>
        /// LeistungsId of step 1
        /// </summary>
        public string TransportOrderId { get; set; }
        /// <summary>
        /// Partner company number
        /// </summary>
        public long? PartnerNumber { get; set; }
    }

    /// <summary>
    /// Detail information for a DepotTransport
    /// </summary>
    public class TruckingOrderDepotDetailsResponse
     {
        public string DepotfahrtId;
        public string Action { get; set; }
        public string ActionText { get; set; }
        public System.DateTime? Date { get; set; }
        public string TruckingOrderTypeText { get; set; }
        public DepotDetail Details { get; set; }
        public long? PartnerNumber { get; set; }
        public Guid? ServiceId { get; set; }
        public TrailerCheckType TrailerCheck { get; set; }
        public string TrailerCheckText { get; set; }
        public DateTime? TrailerCheckDate { get; set; }
        public TrailerCheckResult[] TrailerCheckResults { get; set; }
        public bool ShowTrailerCheckGuest { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string LicensePlate { get; set; }
        public string IluCode { get; set; }
        public string LicensePlateShortCut { get; set; }
        public string Positionnumber { get; set; }
        public TruckingContactPartner ContactPartner { get; set; }

        /// <summary>
        /// True only when Action equals the string from
        /// DepotfahrtAction.TRAILER_AUFNEHMEN.ToString() under case-sensitive string comparison; a
        /// null or any other Action gives false. Anything that changes the text Action holds for
        /// that case changes which responses carry trailer-check data.
        /// </summary>
        private bool ShouldSerializeTrailerCheckDetails => Action == DepotfahrtAction.TRAILER_AUFNEHMEN.ToString();

        /// <summary>
        /// Json.NET calls a public method named ShouldSerialize plus a property name and omits that
        /// property when it returns false. These four tie TrailerCheck, TrailerCheckText,
        /// TrailerCheckDate and TrailerCheckResults to the flag above, so a new trailer-check
        /// property needs its own matching method.
        /// </summary>
        public bool ShouldSerializeTrailerCheck() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckText() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckDate() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckResults() => ShouldSerializeTrailerCheckDetails;
    }

    public class DepotDetail
    {
        public string Description { get; set; }
        public string Code { get; set; }
        public DepotAddress Address { get; set; }
    }

    public class DepotAddress
    {
        public string Street { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Coordinates reuse TruckingGpsCoordinates, which holds both values as strings.
        /// </summary>
        public TruckingGpsCoordinates GpsCoordinates { get; set; }
        public string HouseNumber { get; set; }
    }
}
