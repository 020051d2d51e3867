namespace GalroVex.Shared.Models.Authentication
{
    /// <summary>
    /// Ein Berechtigungsset liegt pro Kundenmaster vor und gibt an,
    /// in welche Berechtigungsmaske die Datensätze einsortiert worden sind.Eingeführt mit 57.3.
    /// </summary>
    public class Berechtigungsset
    {
        /// <summary>
        /// Berechtigung(Identifikation)
        /// </summary>
        public int Id { get; set; }
    }
}
