/*
 * Response with a status code, messages and the documents of a user.
 */
using System.Collections.Generic;

using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDocumentsResponse
    {
        public List<ResponseMessage> Messages { get; set; }
        public string StatusCode { get; set; }
        public List<Document> Documents { get; set; }
        /// <summary>
        /// Newtonsoft's ShouldSerialize convention: for a null list, Count &gt; 0 yields false, so
        /// each list is written only when it holds at least one entry.
        /// </summary>
        public bool ShouldSerializeDocuments() => Documents?.Count > 0;
        public bool ShouldSerializeMessages() => Messages?.Count > 0;
    }
}
