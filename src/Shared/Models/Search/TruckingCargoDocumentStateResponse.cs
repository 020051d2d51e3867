using System.Collections.Generic;
using System.Web;
using GalroVex.Shared.Models.Loads;

namespace GalroVex.Shared.Models.Search
{
    public class TruckingCargoDocumentStateRequest : AuthRequest
    {
        public string TransportOrderId { get; set; }
        /// <summary>
        /// Partner company number
        /// </summary>
        public long? PartnerNumber { get; set; }
    }

    public class TruckingCargoDocumentStateResponse
    {
        public string DocumentStatusTitle { get; set; }
        public string DocumentStatusExtendedTitle { get; set; }
        /// <summary>
        /// An array of text lines, while the extended text is one string.
        /// </summary>
        public string[] DocumentStatusText { get; set; }
        public string DocumentStatusExtendedText { get; set; }
        /// <summary>
        /// The status of the document to be used in the mobile user.
        /// It is only for frachtdokument.
        /// It can be used to define the color of status, text.
        /// All other statuses can use their extended state to define these visuals
        /// </summary>
        /// <see cref="DocumentStatus"/>
        public DocumentStatus State { get; set; }
        /// <summary>
        /// The extended status of the document to be used in the mobile user.
        /// It can be used for all status logic and will also define the visuals for
        /// titles, subtitles, ...
        /// </summary>
        /// <see cref="DocumentStatusExtended"/>
        public DocumentStatusExtended StateExtended { get; set; }
        /// <summary>
        /// Wait reasons appear both here and on each refusal reason.
        /// </summary>
        public List<string> WaitReasons { get; set; }
        public List<TruckingCargoRefusalReason> RefusalReasons { get; set; }
    }

    public class TruckingCargoRefusalReason
    {
        /// <summary>
        /// A text key to be looked up, not display text.
        /// </summary>
        public string TextbausteinKey { get; set; }
        public List<string> WaitReasons { get; set; }
    }
}
