/*
 * Stored user document with id, version, archive id, type, number, and issue and expiry dates held
 * as strings, plus its last change info.
 */
using System;

using GalroVex.Shared.Models.Gpm;
using Newtonsoft.Json;

namespace GalroVex.Shared.Models.Gpm
{
    public class Document
    {
        public string Id { get; set; }
        public long Version { get; set; }
        public string ArchivId { get; set; }
        public string Type { get; set; }
        public string DocumentNbr { get; set; }
        public string IssuedOnDate { get; set; }
        public string ExpiryDate { get; set; }
        public ChangeInfo UserChangeInfo { get; set; }
        /// <summary>
        /// Local marker kept out of JSON by JsonIgnore, so it is neither sent nor filled from
        /// responses.
        /// </summary>
        [JsonIgnore]
        public bool IsUploadPending { get; set; }
    }
}
