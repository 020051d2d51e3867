/*
 * Holds the signed-in user's identity, name, company, rights, status and permission set, plus the
 * linked person and trucker identifiers, as plain settable properties with no logic of its own.
 */
namespace GalroVex.Shared.Models.Authentication
{
    /// <summary>
    /// The signed-in user as the server returns it on login.
    /// </summary>
    public class User
    {
        public long Id { get; set; }
        public UserRights Rights { get; set; }
        public string Email { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public UserStatus Status { get; set; }
        public Berechtigungsset Berechtigungsset { get; set; }
        public string GpmPersonGuid { get; set; }
        public string ZalnorioTruckerId { get; set; }
    }
}
