/*
 * Server message with type, text, id, key, transaction id and parameter strings, plus a
 * NameValuePair for extra values.
 */
using System;
using System.Collections.Generic;

using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class ResponseMessage
    {
        public string Type { get; set; }
        public string MessageText { get; set; }
        public string MessageId { get; set; }
        public string MessageKey { get; set; }
        public string TransactionId { get; set; }
        public List<string> MessageParameters { get; set; }
        public NameValuePair NameValues { get; set; }
    }

    /// <summary>
    /// Fixed shape with exactly three named string slots and a list of sub-message strings; values
    /// under any other name have no property here to land in.
    /// </summary>
    public class NameValuePair
    {
        public string AdditionalProp1 { get; set; }
        public string AdditionalProp2 { get; set; }
        public string AdditionalProp3 { get; set; }
        public List<string> SubMessages { get; set; }
    }
}
