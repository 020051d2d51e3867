namespace GalroVex.Shared.Models.Gps
{
    /// <summary>
    /// A position report. Every value travels as a string.
    /// </summary>
    public class Position
    {
        public string PartnerNumber { get; set; }
        public string Truck { get; set; }
        public string DeviceID { get; set; }
        /// <summary>
        /// Format yyyy-MM-ddTHH:mm:ss.fffzzz.
        /// </summary>
        public string Time { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Speed { get; set; }
        public string[] LicencePlateList { get; set; }
        public string[] ServiceIdList { get; set; }
    }
}
