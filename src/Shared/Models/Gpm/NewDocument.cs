/*
 * Metadata for a document to be created, with the type, number, dates and change info of Document
 * but no id, version or archive id.
 */
using System;

using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class NewDocument
    {
        public string Type { get; set; }
        public string DocumentNbr { get; set; }
        public string IssuedOnDate { get; set; }
        public string ExpiryDate { get; set; }
        public ChangeInfo UserChangeInfo { get; set; }
    }
}
