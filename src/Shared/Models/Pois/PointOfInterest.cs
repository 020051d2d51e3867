namespace GalroVex.Shared.Models.Pois
{
    /// <summary>
    /// A point of interest. Type.Key is the category, Type.Value the TruckParkings name.
    /// </summary>
    public class PointOfInterest
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public KeyValuePair<string, string> Type { get; set; }
        /// <summary>
        /// Set by the app: air distance from the device in km.
        /// </summary>
        public double AirDistance { get; set; }
        /// <summary>
        /// Set by the app.
        /// </summary>
        public string ButtonTitle { get; set; }
    }
}
