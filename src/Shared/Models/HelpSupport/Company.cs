namespace GalroVex.Shared.Models.HelpSupport
{
    /// <summary>
    /// Company of a help request; the app leaves it empty.
    /// </summary>
    public class Company
    {
    }
}
