/*
 * Transport-side response and request shapes. LeistungStorylineResponse extends
 * TransportOrderResponse with Zugmaschine and Trailer objects, upload permissions, neutralization,
 * customs, a contact partner and the allowed voluntary trailer-check types. Alongside it are the
 * mandatory actions for a LeistungsId, a service id with a position number, and request/response
 * pairs that list trailer documents by licence plate and fetch one document's content by id.
 */
namespace GalroVex.Shared.Models.Transports
{
    using System;
    using System.Web;
    using GalroVex.Shared.Models.Seltarel;

    public class LeistungStorylineResponse : TransportOrderResponse
    {
        public Zugmaschine Zugmaschine { get; set; }

        public Trailer Trailer { get; set; }

        public string Pnr { get; set; }

        public bool WaschUploadErlaubt { get; set; }

        public bool OptionaleDokumenteUploadErlaubt { get; set; }
        public Neutralization Neutralization { get; set; }
        public bool CustomsRequired { get; set; }
        public string LeistungsId { get; set; }
        public ContactPartner ContactPartner { get; set; }
        public VoluntaryTrailercheck VoluntaryTrailercheck { get; set; }
        public bool IsFutureTransport { get; set; }
        public bool ContainsFatalValidationError { get; set; }
    }

    public class Neutralization
    {
        public bool Required { get; set; }
        public bool IsCurrentUser { get; set; }
        public string CompanyName { get; set; }
    }

    public class ContactPartner
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
    }

    public class VoluntaryTrailercheck
    {
        /// <summary>
        /// Allowed check types arrive as strings, not as TrailerCheckType values.
        /// </summary>
        public string[] AllowedTrailerCheckTypes { get; set; }
    }
        
    public class MandatoryActionsResponse
    {
        public string LeistungsId { get; set; }
        public bool FutureTransport { get; set; }
        /// <summary>
        /// Mandatory actions are plain strings, and an empty or null array both mean no action is
        /// listed.
        /// </summary>
        public string[] MandatoryActions { get; set; }
    }

    public class NamServiceResponse
    {
        public string ServiceId { get; set; }
        public string PositionNumber { get; set; }
    }

    /// <summary>
    /// These four types have the same properties as the trailer-check document request and response
    /// types in the Search models, under different type names.
    /// </summary>
    public class TrailerDokumentFileRequest : AuthRequest
    {
        public long DocumentId { get; set; }
    }

    public class TrailerDokumentFileResponse
    {
        public string Content { get; set; }
    }

    public class TrailerDokumentInfoRequest : AuthRequest
    {
        /// <summary>
        /// Spelled TrailerLicencePlate here but TrailerLicensePlate in the response, so the two are
        /// distinct property names.
        /// </summary>
        public string TrailerLicencePlate { get; set; }
    }

    /// <summary>
    /// Describes a single document; unlike TrailerCheckDocumentsResponse, no wrapping array type is
    /// defined here.
    /// </summary>
    public class TrailerDokumentInfoResponse
    {
        public long Id { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string DocumentName { get; set; }
        public string FileType { get; set; }
        public string DocumentType { get; set; }
        public string DocumentTypeTitle { get; set; }
        public long FileSize { get; set; }
        public DateTime UploadDate { get; set; }
    }
}
