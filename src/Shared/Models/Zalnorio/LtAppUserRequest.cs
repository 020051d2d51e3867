/*
 * Authenticated request carrying an LtApp user's profile: token, WurmId, email, title, names and
 * preferred language.
 */
using System;

namespace GalroVex.Shared.Models.Zalnorio
{
    public class LtAppUserRequest : AuthRequest
    {
        /// <summary>
        /// This token is a Guid and is separate from the inherited string AuthToken.
        /// </summary>
        public Guid Token { get; set; }
        public long WurmId { get; set; }
        public string LtAppEmail { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PreferredLanguage { get; set; }
    }
}
