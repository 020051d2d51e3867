/*
 * Search result page: a HasMoreResults flag and an array of Leistungen entries, each with a
 * tractor, a driver, a trailer and from/to milestones. Besides the serialized fields, each entry
 * has JsonIgnore members. Some are computed from the data: formatted addresses, the type parsed
 * from LeistungArtInfo, the search text and driver visibility. The others are settable labels,
 * dates and mandatory action state that callers fill in after deserialization. Newtonsoft.Json
 * skips ignored members both ways, so they never arrive from the payload.
 */
using System;

namespace GalroVex.Shared.Models.Transports
{
    public class LeistungenSearchResponse
    {
        public bool HasMoreResults { get; set; }
        public Leistungen[] Leistungen { get; set; }
    }

    public class Leistungen
    {
        /// <summary>
        /// Stored as short; StatusLeistungArtInfo maps LeistungArtInfo onto these values, with
        /// UNKNOWN as the fallback.
        /// </summary>
        public enum TransportType : short
        {
            STREET,
            BELADETRUCKING,
            ENTLADETRUCKING,
            UNKNOWN
        }

        public string TransportId { get; set; }
        public string LeistungsId { get; set; }
        public string PositionsNummer { get; set; }
        public int Partner { get; set; }
        public Zugmaschine Zugmaschine { get; set; }
        public Trailer Trailer { get; set; }
        public VonTransportMeilenstein VonTransportMeilenstein { get; set; }
        public NachTransportMeilenstein NachTransportMeilenstein { get; set; }
        public string LeistungArtInfo { get; set; }
        public bool ContainsDepot { get; set; }
        public bool ContainsFatalValidationError { get; set; }
        public bool IsFutureTransport { get; set; }
        public ServiceStartDate ServiceStartDate { get; set; }

        /// <summary>
        /// Builds "Laendercode-Plz Ort" from the start milestone address, so DE, 12345 and Berlin
        /// give "DE-12345 Berlin". It returns empty when any object on the path is null. When all
        /// three parts are null or empty, the text is "- ", which trims to "-", so empty is
        /// returned. A lone Ort still yields "- Berlin".
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string FromAddressFormatted
        {
            get
            {
                var address = VonTransportMeilenstein?.Meilenstein?.Adresse;
                if (address == null)
                {
                    return string.Empty;
                }

                var ret = $"{address.Laendercode}-{address.Plz} {address.Ort}";

                return ret.Trim() != "-"
                    ? ret
                    : string.Empty;
            }
        }
        /// <summary>
        /// Same formatting and empty-value rules as FromAddressFormatted, applied to the
        /// destination milestone address.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ToAddressFormatted
        {
            get
            {
                var address = NachTransportMeilenstein?.Meilenstein?.Adresse;
                if (address == null)
                {
                    return string.Empty;
                }

                var ret = $"{address.Laendercode}-{address.Plz} {address.Ort}";

                return ret.Trim() != "-"
                    ? ret
                    : string.Empty;
            }
        }

        /// <summary>
        /// Not derived from Meilenstein.PlanZeitVon here; it keeps its default until a caller sets
        /// it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DateTimeOffset FromPlannedDate {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string FromPlannedDateFormatted
        {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string ToPlannedDateFormatted
        {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string NoDriverAddedLabelText { get; set; }

        /// <summary>
        /// True whenever a Fahrer object exists, even with both names empty; IsVisibleDriver checks
        /// the names instead.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasDriver => Zugmaschine?.Fahrer != null;

        [Newtonsoft.Json.JsonIgnore]
        public string TransportsSavedFor30DaysLabelText { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisibleTransportsSavedFor30DaysLabel { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string AdditionalCountFormatted
        {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public string IncludingTripToDepotLabelText
        {
            get; set;
        }

        /// <summary>
        /// Compares LeistungArtInfo to each enum name after upper-casing both, so "Street" gives
        /// STREET and any other text gives UNKNOWN. It requires LeistungArtInfo to be non-null,
        /// since ToUpper is called on it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public TransportType StatusLeistungArtInfo
        {
            get
            {
                if (LeistungArtInfo.ToUpper() == nameof(TransportType.STREET).ToUpper())
                {
                    return TransportType.STREET;
                }

                if (LeistungArtInfo.ToUpper() == nameof(TransportType.BELADETRUCKING).ToUpper())
                {
                    return TransportType.BELADETRUCKING;
                }

                if (LeistungArtInfo.ToUpper() == nameof(TransportType.ENTLADETRUCKING).ToUpper())
                {
                    return TransportType.ENTLADETRUCKING;
                }

                return TransportType.UNKNOWN;
            }
        }

        /// <summary>
        /// Joins position number, trucker short code, driver names, plates and both formatted
        /// addresses, then lower-cases the result. The tractor and trailer plates are concatenated
        /// with no space, so "AB123" and "CD45" give "ab123cd45". Null parts become empty and leave
        /// extra spaces.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string FullSearchText
        {
            get
            {
                return $"{this.PositionsNummer} {this.Zugmaschine?.TruckerKuerzel} {this.Zugmaschine?.Fahrer?.Vorname} {this.Zugmaschine?.Fahrer?.Nachname} {this.Zugmaschine?.ZugmaschinenKennzeichen + this.Trailer?.TrailerKennzeichen} {this.FromAddressFormatted} {this.ToAddressFormatted})".ToLower();
            }
        }

        // this is the icon that is set in title based on the mandatory status from actions
        [Newtonsoft.Json.JsonIgnore]
        public string IconMandatoryActionsStatus
        {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public int NumberOfMandatoryActions
        {
            get; set;
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisbleNumberOfMandatoryActions
        {
            get; set;
        }
        
        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisbleMandatoryActionsStatus
        {
            get; set;
        }

        /// <summary>
        /// Always the inverse of IsVisbleMandatoryActionsStatus, so setting that flag switches
        /// between the status and the indicator.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisbleActivityIndicator
        {
            get { return !IsVisbleMandatoryActionsStatus; }
        }

        /// <summary>
        /// A settable holder; nothing here links it to NumberOfMandatoryActions or the visibility
        /// flags, so callers keep them in step.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public MandatoryActionsResponse MandatoryActionsResponse
        {
            get; set;
        }

        /// <summary>
        /// Shows the driver when either name is set.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisibleDriver => !string.IsNullOrEmpty(Zugmaschine?.Fahrer?.Vorname) || !string.IsNullOrEmpty(Zugmaschine?.Fahrer?.Nachname);

        [Newtonsoft.Json.JsonIgnore]
        public string DriverFirstName => Zugmaschine?.Fahrer?.Vorname;

        [Newtonsoft.Json.JsonIgnore]
        public string DriverLastName => Zugmaschine?.Fahrer?.Nachname;

        [Newtonsoft.Json.JsonIgnore]
        public string TransportDataMayVaryLabelText { get; set; }
    }

    public class Zugmaschine
    {
        public Fahrer Fahrer { get; set; }
        public string TruckerKuerzel { get; set; }
        public string ZugmaschinenKennzeichen { get; set; }

        /// <summary>
        /// True only when TruckerKuerzel is neither null nor empty.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsVisibleTruckerKuerzel => !String.IsNullOrEmpty(this.TruckerKuerzel);
    }

    public class Fahrer
    {
        public string Vorname { get; set; }
        public string Nachname { get; set; }
    }

    public class Trailer
    {
        public string TrailerKennzeichen { get; set; }
        public string IluCode { get; set; }
    }

    /// <summary>
    /// AdditionalCount comes from the payload; AdditionalCountFormatted on Leistungen is set
    /// separately, not computed from it.
    /// </summary>
    public class VonTransportMeilenstein
    {
        public int AdditionalCount { get; set; }
        public Meilenstein Meilenstein { get; set; }
    }

    public class Meilenstein
    {
        public string TransportMeilensteinId { get; set; }
        public Adressen Adresse { get; set; }
        public DateTimeOffset PlanZeitVon { get; set; }
        public DateTimeOffset PlanZeitBis { get; set; }
    }

    /// <summary>
    /// Only Laendercode, Plz and Ort feed the formatted address properties; MnemotechnischesKuerzel
    /// is not used there.
    /// </summary>
    public class Adressen
    {
        public string Laendercode { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string MnemotechnischesKuerzel { get; set; }
    }

    /// <summary>
    /// Same shape as VonTransportMeilenstein, used for the destination side.
    /// </summary>
    public class NachTransportMeilenstein
    {
        public int AdditionalCount { get; set; }
        public Meilenstein Meilenstein { get; set; }
    }
}
