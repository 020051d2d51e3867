/*
 * Models a trailer check submission. It names the service, order, trailer plate, partner and
 * position, says whether the check was at a depot, and adds a GPS position and the check result.
 * The result holds a check type and remarks, plus an OK report with pictures and a damage report.
 * The damage report lists damage types with their pictures and says whether the transport may
 * continue.
 */
using System;
using GalroVex.Shared.Models.Search;

namespace GalroVex.Shared.Models.Seltarel
{
    public class SeltarelTrailerCheckDataRequest : AuthRequest
    {
        public string LeistungId { get; set; }
        public string OrderId { get; set; }
        public string TrailerLicensePlate { get; set; }
        /// <summary>
        /// This partner number is an int, while PartnerRequest uses a long for its partner number.
        /// </summary>
        public int TransportPartnerPnr { get; set; }
        public string PositionNumber { get; set; }
        public bool IsDepot { get; set; }
        public SeltarelTrailerCheckGpsPosition SeltarelTrailerCheckGpsPosition { get; set; }
        public SeltarelTrailerCheckResult SeltarelTrailerCheckResult { get; set; }
    }

    public class SeltarelTrailerCheckGpsPosition
    {
        /// <summary>
        /// Latitude and longitude are plain doubles with no range check here.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class SeltarelTrailerCheckResult
    {
        public SeltarelCheckType Type { get; set; }
        public string Remarks { get; set; }
        public SeltarelTrailerCheckOkReport OkReport { get; set; }
        public SeltarelTrailerCheckDamageReport DamageReport { get; set; }
    }

    public class SeltarelTrailerCheckOkReport
    {
        public SeltarelTrailerCheckPicture[] Pictures { get; set; }
    }

    public class SeltarelTrailerCheckPicture
    {
        public string Name { get; set; }
        /// <summary>
        /// Each picture is a name plus its data held as a string.
        /// </summary>
        public string Data { get; set; }
    }

    public class SeltarelTrailerCheckDamageReport
    {
        public bool ContinueTransport { get; set; }
        public SeltarelTrailerCheckDamageReports[] DamageReports { get; set; }
    }

    public class SeltarelTrailerCheckDamageReports
    {
        public DamageType DamageType { get; set; }
        public SeltarelTrailerCheckPicture[] Pictures { get; set; }
    }
}
