namespace GalroVex.Shared.Models.Contact
{
    /// <summary>
    /// A contact person with phone, fax and e-mail.
    /// </summary>
    public class Contact
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }
}
