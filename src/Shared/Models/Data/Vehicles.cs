using System;
using System.Collections.Generic;

namespace GalroVex.Shared.Models.Data
{
    /// <summary>
    /// Vehicles object
    /// </summary>
    public class Vehicles
    {
        /// <summary>
        /// The earliest date for orders.
        /// </summary>
        public DateTime? DateMin { get; set; }

        /// <summary>
        /// The latest date for orders.
        /// </summary>
        public DateTime? DateMax { get; set; }

        /// <summary>
        /// List with the given vehicle types.
        /// </summary>
        public VehicleType[] VehicleTypes { get; set; }
    }
}
