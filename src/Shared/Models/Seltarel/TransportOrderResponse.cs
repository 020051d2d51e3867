/*
 * Describes a transport order: transport id, position number, tracing and load security upload
 * flags, and an array of milestones. Each milestone bundles its actions, action categories,
 * trailer check and load security requirements, status, company, and address with coordinates. It
 * also holds an ETA, several from/until time windows and a time zone name. The ETA holds an error
 * code and message alongside details with minimum and maximum times, type and status.
 * CustomerOrderIds is the only type here with a constructor, and it pairs a customer order id with
 * its milestone ids.
 */
using System;

namespace GalroVex.Shared.Models.Seltarel
{
    public class TransportOrderResponse
    {
        public string TransportId { get; set; }
        public TransportMeilensteine[] TransportMeilensteine { get; set; }
        public string PositionsNummer { get; set; }
        public bool TracingSignalEmpfangen { get; set; }
        public bool LasiUploadErlaubt { get; set; }
    }

    public class TransportMeilensteine
    {
        public int Id { get; set; }
        /// <summary>
        /// This is a Guid, while LoadSecurityRequest and similar requests send MilestoneId as a
        /// string, so it must be turned into text when it is passed back.
        /// </summary>
        public Guid TransportMeilensteinId { get; set; }
        public bool Begleitet { get; set; }
        public string DepotName { get; set; }
        public Aktionen[] Aktionen { get; set; }
        public AktionsKategorien[] AktionsKategorien { get; set; }

        // Only present if Aktionskategorie = LIVE und ABGEBEN
        public AktionsKategorieDetail? AktionsKategorieDetail { get; set; }
        public StoryLineTrailerCheck TrailerCheck { get; set; }
        public StoryLineLasi LoadSecurity { get; set; }
        public Status Status { get; set; }
        public Unternehmen Unternehmen { get; set; }
        public Adresse Adresse { get; set; }
        public Eta Eta { get; set; }
        public PlanZeit PlanZeit { get; set; }
        public GeplanteAnkunft GeplanteAnkunft { get; set; }
        public ClosingTime ClosingTime { get; set; }
        public BereitstellungsZeit BereitstellungsZeit { get; set; }
        /// <summary>
        /// The time zone is a separate name string; the DateTimeOffset values carry their own
        /// offsets.
        /// </summary>
        public string Zeitzone { get; set; }
    }

    public class Aktionen
    {
        public string AktionsArt { get; set; }
        public DateTimeOffset Timestamp { get; set; }
        public bool Readonly { get; set; }
        /// <summary>
        /// KundenauftragsId and KundenauftragsMeilensteinIds have the same shape as the two
        /// constructor arguments of CustomerOrderIds.
        /// </summary>
        public string KundenauftragsId { get; set; }
        public string[] KundenauftragsMeilensteinIds { get; set; }
    }

    public class StoryLineTrailerCheck
    {
        public bool Required { get; set; }
        public StoryLineTrailerCheckData Data { get; set; }
    }

    public class StoryLineLasi
    {
        public bool Required { get; set; }
        /// <summary>
        /// This is a non-nullable DateTimeOffset, so if the payload omits it, the deserialized
        /// value stays at default(DateTimeOffset).
        /// </summary>
        public DateTimeOffset Timestamp { get; set; }
        // Only present if Aktionskategorie = Habenlast
        public LasiMerkmale[] LasiMerkmale { get; set; }
    }

    public class StoryLineTrailerCheckData
    {
        /// <summary>
        /// Uses the same SeltarelCheckType as the trailer check submission result.
        /// </summary>
        public SeltarelCheckType Type { get; set; }
        public bool ContinueTransport { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    public class Unternehmen
    {
        public string Name { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
    }

    /// <summary>
    /// Differs from Adressen in the search response: this one adds an id, street, house number and
    /// coordinates.
    /// </summary>
    public class Adresse
    {
        public Guid Id { get; set; }
        public string LaenderCode { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string MnemoKuerzel { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public Coordinate Coordinate { get; set; }
    }

    public class Coordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Eta
    {
        /// <summary>
        /// Error and Details are separate properties, so callers check each for null before reading
        /// them.
        /// </summary>
        public Error Error { get; set; }
        public Details Details { get; set; }
    }

    public class PlanZeit
    {
        public DateTimeOffset PlanZeitVon { get; set; }
        public DateTimeOffset PlanZeitBis { get; set; }
    }

    public class GeplanteAnkunft
    {
        public DateTimeOffset GeplantVon { get; set; }
        public DateTimeOffset GeplantBis { get; set; }
    }

    public class ClosingTime
    {
        //AbfertigungsschlussVon
        public DateTimeOffset GeplantVon { get; set; }
        //AbfertigungsschlussBis
        public DateTimeOffset GeplantBis { get; set; }
    }

    public class BereitstellungsZeit
    {
        public DateTimeOffset BereitstellungsZeitVon { get; set; }
        public DateTimeOffset BereitstellungsZeitBis { get; set; }
    }

    public class Error
    {
        public string Code { get; set; }
        public string Msg { get; set; }
    }

    public class Details
    {
        /// <summary>
        /// MinEta and MaxEta form the ETA window; like the other time values they are non-nullable,
        /// so a missing value reads as the default.
        /// </summary>
        public DateTimeOffset MinEta { get; set; }
        public DateTimeOffset MaxEta { get; set; }
        public EtaType EtaType { get; set; }
        public EtaStatus Status { get; set; }
        public bool MetaEingabeErlaubt { get; set; }
    }

    public class LasiMerkmale
    {
        // Id to request LAHBC plausibility info in FE
        public string LasiMerkmalId { get; set; }
        public SeltarelKundenAuftragsMeilensteine[] KundenAuftragsMeilensteine { get; set; }
    }

    public class SeltarelKundenAuftragsMeilensteine
    {
        public string KundenauftragsId { get; set; }
        public string KundenauftragsMeilensteinId { get; set; }
    }

    public class CustomerOrderIds
    {
        /// <summary>
        /// Stores both arguments as given, with no null check; the array reference is kept, not
        /// copied.
        /// </summary>
        public CustomerOrderIds(string kundenauftragsId, string[] kundenauftragsMeilensteinIds)
        {
            KundenauftragsId = kundenauftragsId;
            KundenauftragsMeilensteinIds = kundenauftragsMeilensteinIds;
        }

        public string KundenauftragsId { get; set; }
        public string[] KundenauftragsMeilensteinIds { get; set; }
    }
}
