namespace GalroVex.Shared.Models.Gpm
{
    /// <summary>
    /// The driver's person data as the server returns it.
    /// </summary>
    public class GpmPerson : GpmPersonPut
    {
        public AdditionalInfo AddInfo { get; set; }
    }
}
