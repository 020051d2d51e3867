/*
 * Document status of a load, with short and extended titles and texts, the two status enums, a
 * credit flag and a maximum document number.
 */
namespace GalroVex.Shared.Models.Loads
{
    public class LoadDetailsDocuments
    {
        public string DocumentStatusTitle { get; set; }
        public string DocumentStatusExtendedTitle { get; set; }
        public string[] DocumentStatusText { get; set; }
        public string DocumentStatusExtendedText { get; set; }
        public DocumentStatus DocumentStatus { get; set; }
        public DocumentStatusExtended DocumentStatusExtended { get; set; }
        public bool CreditTransportPartner { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 if never set.
        /// </summary>
        public int MaxDocumentNr { get; set; }
    }
}
