/*
 * Describes one trucking order in full. TruckingOrderDetailsRequest names the transport order and
 * an optional partner. TruckingOrderDetailsResponse nests loading and unloading details with
 * terminals and loading points, optional national trucking points, important information, contact
 * partner, vehicle plates and trailer-check data. Loading points carry wares and exchange pallets,
 * and terminals, points, wares and pallets share TruckingGpsCoordinates. Trailer-check fields are
 * serialized only when the unloading details hold at least one loading point and no national
 * trucking is present.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace GalroVex.Shared.Models.Search
{
    /// <summary>
    /// Authenticated request for a single order's details; PartnerNumber may be left null.
    /// </summary>
    public class TruckingOrderDetailsRequest : AuthRequest
    {
        /// <summary>
        /// LeistungsId of step 1
        /// </summary>
        public string TransportOrderId { get; set; }
        /// <summary>
        /// Partner company number
        /// </summary>
        public long? PartnerNumber { get; set; }
    }

    public class TruckingOrderDetailsResponse
    {
        public TruckingLoadingDetails LoadingDetails { get; set; }
        public TruckingUnloadingDetails UnloadingDetails { get; set; }
        public TruckingNational NationalTrucking { get; set; }
        public TruckingImportantInformation ImportantInformation { get; set; }
        public TruckingContactPartner ContactPartner { get; set; }
        public Guid? ServiceId { get; set; }
        public long? PartnerNumber { get; set; }
        public bool? HasCargoDocuments { get; set; }
        /// <summary>
        /// HasCargoDocuments is nullable and can stay unset, while FrachtdokumentErforderlich is a
        /// plain bool that reads false when never assigned.
        /// </summary>
        public bool FrachtdokumentErforderlich { get; set; }
        public string LicensePlate { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string IluCode { get; set; }
        public string LicensePlateShortCut { get; set; }
        public string TruckingOrderType { get; set; }
        public string TruckingOrderTypeText { get; set; }
        public string Positionnumber { get; set; }
        /// <summary>
        /// Nullable here, unlike TrailerCheck in the depot details response, so an order without a
        /// check type can carry null.
        /// </summary>
        public TrailerCheckType? TrailerCheck { get; set; }
        public string TrailerCheckText { get; set; }
        public DateTime? TrailerCheckDate { get; set; }
        public TrailerCheckResult[] TrailerCheckResults { get; set; }        
        public bool ShowTrailerCheckGuest { get; set; }

        /// <summary>
        /// Defines if the transport is completly done and the documents are accepted
        /// </summary>
        public bool? Completed { get; set; }

        /// <summary>
        /// New delivered detail response for the new detail view. If this flag is set
        /// the details view must show only the Terminal and Origin/Destination information. There must be no
        /// additional information fetched for the loaded point details.
        /// </summary>
        public bool MinimalView { get; set; }

        /// <summary>
        /// New deliverd detail response. Only set when a loading points details response is returned.
        /// </summary>
        public TruckingOrderAddressTo AddressTo { get; set; }

        /// <summary>
        /// New deliverd detail response. Only set when a loading points details response is returned.
        /// </summary>
        public TruckingOrderAddressFrom AddressFrom { get; set; }

        /// <summary>
        /// The condition "selected trailer" and "positions have at least one ware" was not met.
        /// </summary>
        public bool MissingCargoInfo { get; set; }

        /// <summary>
        /// This uses a lifted comparison. If UnloadingDetails or its LoadingPoints is null, the
        /// Count expression yields null, null &gt; 0 is false, and so is the flag. Example: two
        /// unloading points with NationalTrucking null gives true. The same order with
        /// NationalTrucking set gives false, and so does a freshly constructed
        /// TruckingUnloadingDetails with no points.
        /// </summary>
        private bool ShouldSerializeTrailerCheckDetails => UnloadingDetails?.LoadingPoints?.Count > 0 &&
            NationalTrucking == null;

        /// <summary>
        /// Json.NET matches these ShouldSerialize methods to properties by name. It leaves
        /// TrailerCheck, TrailerCheckText, TrailerCheckDate and TrailerCheckResults out of the JSON
        /// whenever the flag above is false.
        /// </summary>
        public bool ShouldSerializeTrailerCheck() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckText() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckDate() => ShouldSerializeTrailerCheckDetails;

        public bool ShouldSerializeTrailerCheckResults() => ShouldSerializeTrailerCheckDetails;
    }

    public class TruckingLoadingDetails
    {
        /// <summary>
        /// Shares its shape with TruckingUnloadingDetails. The constructor creates an empty
        /// LoadingPoints list so callers can add points without a null check; ProgramDate is kept
        /// as a string.
        /// </summary>
        public TruckingLoadingDetails()
        {
            LoadingPoints = new List<TruckingLoadingPoint>();
        }

        public TruckingTerminal Terminal { get; set; }
        public List<TruckingLoadingPoint> LoadingPoints { get; set; }
        public string ProgramDate { get; set; }
    }

    public class TruckingUnloadingDetails
    {
        /// <summary>
        /// Starting with an empty list means a new instance counts as zero unloading points, which
        /// keeps the response's trailer-check fields out of the JSON until a point is added.
        /// </summary>
        public TruckingUnloadingDetails()
        {
            LoadingPoints = new List<TruckingLoadingPoint>();
        }

        public TruckingTerminal Terminal { get; set; }
        public List<TruckingLoadingPoint> LoadingPoints { get; set; }
        public string ProgramDate { get; set; }
    }

    public class TruckingImportantInformation
    {
        /// <summary>
        /// All four lists start empty. Information and MaterialDepot have no default and stay null
        /// until set.
        /// </summary>
        public TruckingImportantInformation()
        {
            Checkpoints = new List<TruckingCheckpoint>();
            LasiAttributes = new List<LasiAttribute>();
            Neutralizations = new List<TruckingNeutralization>();
            CustomsClearance = new List<TruckingCustomsClearance>();
        }

        public string Information { get; set; }
        public List<TruckingCheckpoint> Checkpoints { get; set; }
        public List<LasiAttribute> LasiAttributes { get; set; }
        public List<TruckingNeutralization> Neutralizations { get; set; }
        public List<TruckingCustomsClearance> CustomsClearance { get; set; }
        public MaterialDepot MaterialDepot { get; set; }
    }

    public class TruckingLoadingPoint
    {
        /// <summary>
        /// Each loading point starts with an empty TruckingWares list. ExchangePallet and
        /// GpsCoordinates stay null unless assigned, and LoadingDate may be null.
        /// </summary>
        public TruckingLoadingPoint() => TruckingWares = new List<TruckingWare>();
        public string LoadingPointType { get; set; }
        public DateTime? LoadingDate { get; set; }
        public string CompanyName { get; set; }
        public string CompanyName2 { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string SndOrdernumber { get; set; }
        public string AdditionalInformation { get; set; }
        public List<TruckingWare> TruckingWares { get; set; }
        public TruckingExchangePallet ExchangePallet { get; set; }
        public TruckingGpsCoordinates GpsCoordinates { get; set; }
    }

    public class TruckingWare
    {
        public string CargoType { get; set; }
        public string GoodsGrade { get; set; }
        public string SignoDescription { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Amount and Weight are nullable, so a ware may omit either one.
        /// </summary>
        public double? Amount { get; set; }
        public string PackageUnit { get; set; }
        public double? Weight { get; set; }
        public TruckingGpsCoordinates GpsCoordinates { get; set; }
        /// <summary>
        /// LoadingPointInfo repeats a loading point's type, company names and address without date,
        /// wares or pallet, so a ware can name its point without nesting a full
        /// TruckingLoadingPoint.
        /// </summary>
        public TruckingLoadingPointInfo LoadingPointInfo { get; set; }
    }

    public class TruckingLoadingPointInfo
    {
        public string LoadingPointType { get; set; }
        public string CompanyName { get; set; }
        public string CompanyName2 { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
    }

    public class TruckingExchangePallet
    {
        public string MaterialType { get; set; }
        /// <summary>
        /// Outgoing and incoming counts are separate nullable ints, so an unknown count is null
        /// rather than zero.
        /// </summary>
        public int? AmountOut { get; set; }
        public int? AmountIn { get; set; }
        public TruckingGpsCoordinates GpsCoordinates { get; set; }
    }

    public class TruckingGpsCoordinates
    {
        /// <summary>
        /// Both coordinates are strings, so any numeric parsing and its number format are left to
        /// the reader.
        /// </summary>
        public string Longtitude { get; set; }
        public string Latitude { get; set; }
    }

    public class TruckingTerminal
    {
        public string Transportation { get; set; }
        public string TransportationText { get; set; }
        public string TerminalType { get; set; }
        public DateTime? LoadingDate { get; set; }
        public string TerminalName { get; set; }
        public string Code { get; set; }
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string CompanyName { get; set; }
        public string CompanyName2 { get; set; }
        public string ShippingCode { get; set; }
        public TruckingGpsCoordinates GpsCoordinates { get; set; }
        /// <summary>
        /// A terminal can hold a further TruckingTerminal, and the chain ends at null. If an
        /// instance refers back to itself, Json.NET's default reference-loop handling throws while
        /// serializing.
        /// </summary>
        public TruckingTerminal Terminal { get; set; }
        public string PickupCode1 { get; set; }
        public string PickupCode2 { get; set; }
        public string TicketNumber { get; set; }
    }

    public class TruckingNational
    {
        /// <summary>
        /// Unlike the loading and unloading details, these lists have no constructor default and
        /// can be null. Any non-null NationalTrucking suppresses the response's trailer-check
        /// fields.
        /// </summary>
        public List<TruckingLoadingPoint> LoadingPoints { get; set; }
        public List<TruckingLoadingPoint> UnLoadingPoints { get; set; }
    }

    public class TruckingContactPartner
    {
        /// <summary>
        /// Contact fields keep their Tap prefix; TruckingContactDetailsResponse has matching fields
        /// under unprefixed names.
        /// </summary>
        public string TapAnrede { get; set; }
        public string TapVorname { get; set; }
        public string TapNachname { get; set; }
        public string TapTelefonnummer { get; set; }
        public string TapFaxnummer { get; set; }
        public string TapEmail { get; set; }
    }

    public class TruckingCheckpoint
    {
        public string Information { get; set; }
        public string CheckpointType { get; set; }
        public string CheckpointTypeText { get; set; }
        public TruckingAddress Address { get; set; }
    }

    public class LasiAttribute
    {
        /// <summary>
        /// Identifies an attached file by a Guid, a webkey string and its file name.
        /// </summary>
        public Guid LasiFileId { get; set; }
        public string LasiFileWebkey { get; set; }
        public string LasiFileName { get; set; }
    }

    public class TruckingNeutralization
    {
        public string Information { get; set; }
        public TruckingAddress Address { get; set; }
    }

    public class TruckingCustomsClearance
    {
        public TruckingAddress Address { get; set; }
        public string PartnerName { get; set; }
        public string CustomsClearanceType { get; set; }
        public string CustomsClearanceTypeText { get; set; }
    }

    public class MaterialDepot
    {
        public ReceivingCarrier ReceivingCarrier { get; set; }
    }

    public class ReceivingCarrier
    {
        public string Name { get; set; }
        public TruckingAddress Address { get; set; }
    }

    /// <summary>
    /// Shared by checkpoints, neutralizations, customs clearance and the receiving carrier. Unlike
    /// loading points and terminals, it has no house number.
    /// </summary>
    public class TruckingAddress
    {
        public string Country { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
    }

    public class TrailerCheckResult
    {
        /// <summary>
        /// Date is non-nullable, so every result holds a date, which is default(DateTime) if none
        /// is given.
        /// </summary>
        public DateTime Date { get; set; }
        public TrailerCheckType Type { get; set; }
    }
}
