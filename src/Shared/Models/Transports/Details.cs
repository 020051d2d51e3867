/*
 * Filter settings for the transports list plus a dated start entry. LeistungenFilter holds a text
 * search and nine include flags: five for actions and four for transport types. From these it
 * derives whether filtering is off overall, whether it is off for actions, and whether a transport
 * type is chosen. ServiceStartDate pairs a DateTimeOffset with a source string.
 */
namespace GalroVex.Shared.Models.Transports
{
    using System;
    using System.Web;

    public class LeistungenFilter
    {
        public string TextSearch { get; set; }
        public bool IncludeSendFreightDocuments { get; set; }
        public bool IncludeSendRejectedFreightDocuments { get; set; }
        public bool IncludeTrailerCheck { get; set; }
        public bool IncludeDocumentLoadSecuring { get; set; }
        public bool IncludedRecordArrivalDeparture { get; set; }
        public bool IncludeTransportsRoadLoadingOnly { get; set; }
        public bool IncludeTransportsRoadUnLoadingOnly { get; set; }
        public bool IncludeTransportsTruckingLoadingOnly { get; set; }
        public bool IncludeTransportsTruckingUnLoadingOnly { get; set; }

        /// <summary>
        /// Off only when the text has fewer than two characters and all nine flags are false, so a
        /// one-character search counts as no search. Example: TextSearch "a" with no flags is off,
        /// while "ab" is on. TextSearch must not be null here, since its Length is read directly;
        /// the constructor starts it as an empty string.
        /// </summary>
        public bool IsFilterOff => TextSearch.Length < 2 &&
            IncludeSendFreightDocuments == false &&
            IncludeSendRejectedFreightDocuments == false &&
            IncludeTrailerCheck == false &&
            IncludeDocumentLoadSecuring == false &&
            IncludedRecordArrivalDeparture == false &&
            IncludeTransportsRoadLoadingOnly == false &&
            IncludeTransportsRoadUnLoadingOnly == false &&
            IncludeTransportsTruckingLoadingOnly == false &&
            IncludeTransportsTruckingUnLoadingOnly == false;

        /// <summary>
        /// Checks only the five action flags and ignores the text and transport types. With
        /// TextSearch "ab" and no flags, this is true while IsFilterOff is false.
        /// </summary>
        public bool IsFilterOffMandatoryActions =>
            IncludeSendFreightDocuments == false &&
            IncludeSendRejectedFreightDocuments == false &&
            IncludeTrailerCheck == false &&
            IncludeDocumentLoadSecuring == false &&
            IncludedRecordArrivalDeparture == false;

        /// <summary>
        /// True when any of the four transport-type flags is set.
        /// </summary>
        public bool IsSelectedTransportType => IncludeTransportsRoadLoadingOnly ||
            IncludeTransportsRoadUnLoadingOnly ||
            IncludeTransportsTruckingLoadingOnly ||
            IncludeTransportsTruckingUnLoadingOnly;

        /// <summary>
        /// Starts false, and nothing in this class changes it.
        /// </summary>
        public bool IsSetByUser { get; set; } = false;

        public LeistungenFilter()
        {
            TextSearch = "";
        }
    }

    public class ServiceStartDate
    {
        public DateTimeOffset Date { get; set; }
        public string Source { get; set; }
    }
}
