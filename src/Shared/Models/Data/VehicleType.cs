using System;

namespace GalroVex.Shared.Models.Data
{
    /// <summary>
    /// Type object for the groupings.
    /// </summary>
    public class VehicleType
    {
        /// <summary>
        /// Key of the vehicle type.
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Value of the vehicle type.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The list of vehicle bodys given by this vehicle type.
        /// </summary>
        public VehicleBody[] VehicleBodies { get; set; }
    }
}
