/*
 * Survey link with start and end dates and an active-range flag. IsValid is JsonIgnore, so it is
 * never read from the payload and only callers set it.
 */
using System;
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.Videos
{
    public class AppSurveyResponse
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Url { get; set; }
        public bool IsActiveDateRange { get; set; }

        [JsonIgnore]
        public bool IsValid { get; set; }
    }
}
