/*
 * Result of an activity report: the activity id and key, a timestamp string and a rewards count.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioActivityResponse
    {
        public string ActivityId { get; set; }
        public string ActivityKey { get; set; }
        public string Timestamp { get; set; }
        public int Rewards { get; set; }
    }
}
