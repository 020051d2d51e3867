/*
 * Error categories; Unknown is zero, so an unset error reads as Unknown.
 */
namespace GalroVex.Shared.Models
{
    public enum ErrorType
    {
        Unknown,
        Unauthorized,
        UnderMaintenance,
        VersionMismatch,
        PartnerNumber,
        ZipOrCity,
        ApplyForLoad,
        UserRights,
        Keycloak,
        ImageIsNull
    }
}
