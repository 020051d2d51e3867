using GalroVex.Shared.Models.Data;

namespace GalroVex.Shared.Models.Data
{
    /// <summary>
    /// Fahrzeugaufbau/-kategorie.
    /// </summary>
    public class VehicleBody
    {
        /// <summary>
        /// Key of the vehicle body.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value of the vehicle body.
        /// </summary>
        public string Value { get; set; }
    }
}
