namespace GalroVex.Shared.Models.Gpm
{
    /// <summary>
    /// The person data sent back to the server when the driver saves the profile.
    /// </summary>
    public class GpmPersonPut
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Gender { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        /// <summary>
        /// Format yyyy-MM-dd.
        /// </summary>
        public string BirthDate { get; set; }
        public string BirthPlace { get; set; }
        public string BirthCountry { get; set; }
        /// <summary>
        /// ISO country code.
        /// </summary>
        public string Nationality { get; set; }
        public string Language { get; set; }
        public string Note { get; set; }
        public string PapPrsLfnr { get; set; }
        public PersonStatus PersonStatus { get; set; }
        public string Version { get; set; }
        public ChangeInfo UserChangeInfo { get; set; }
        public DriverInformation DriverInformation { get; set; }
    }
}
