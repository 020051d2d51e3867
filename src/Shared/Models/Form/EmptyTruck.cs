/*
 * Offer of free truck capacity: where and when the truck is available, which countries it can go
 * to, its vehicle type and body as strings, and a comment.
 */
using System;

using GalroVex.Shared.Models.Form;

namespace GalroVex.Shared.Models.Form
{
    public class EmptyTruck
    {
        public string CountryCodeFrom { get; set; }

        public string ZipCodeFrom { get; set; }

        public string CityFrom { get; set; }

        public string[] CountryCodesTo { get; set; }

        public string VehicleType { get; set; }

        public string VehicleBody { get; set; }

        public DateTime DateFrom { get; set; }

        /// <summary>
        /// Nullable while DateFrom is not, so a date can be given without a time of day.
        /// </summary>
        public TimeSpan? TimeFrom { get; set; }
        
        public string Comment { get; set; }
    }
}
