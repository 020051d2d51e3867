/*
 * Looks up a trucking contact. The authenticated request gives TapId and TruckingOrgeinheit, and
 * the response returns salutation, names, phone, fax and email as plain strings.
 */
namespace GalroVex.Shared.Models.Search
{
    public class TruckingContactDetailsRequest : AuthRequest
    {
        public string TapId { get; set; }
        public string TruckingOrgeinheit { get; set; }
    }

    public class TruckingContactDetailsResponse
    {
        public string Salutation { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Phonenumber { get; set; }
        public string Faxnumber { get; set; }
        public string Email { get; set; }
    }
}
