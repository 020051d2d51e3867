namespace GalroVex.Shared.Models.Transports.Guest
{
    /// <summary>
    /// Describes a guest account's access to one transport. It holds ids for the guest account,
    /// account, LeistungsId and transport, a position number, and creation and expiry times kept as
    /// unparsed strings.
    /// </summary>
    public class GuestAccountResponse
    {
        public string GuestAccountId { get; set; }
        
        public string AccountId { get; set; }
        /// <summary>
        /// Partner company nummer
        /// </summary>
        public string PositionsNummer { get; set; }
        public string LeistungsId { get; set; }
        public string TransportId { get; set; }
        public string AccessValidUntil { get; set; }
        public string AccessCreatedOn { get; set; }
    }
}
