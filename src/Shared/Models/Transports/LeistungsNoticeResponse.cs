using Newtonsoft.Json;

namespace GalroVex.Shared.Models.Transports
{
    /// <summary>
    /// Holds notice text with its hash and read state. LeistungId is marked JsonIgnore, so Json.NET
    /// neither writes nor reads it, and code must set it.
    /// </summary>
    public class LeistungsNoticeResponse
    {
        public string Notice { get; set; }
        public string NoticeHash { get; set; }
        public string ReadOn { get; set; }
        public bool WasRead { get; set; }
        [JsonIgnore]
        public string LeistungId { get; set; }
    }
}
