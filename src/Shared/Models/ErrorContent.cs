/*
 * Holds an error's cause, code and list of messages, and renders them as multi-line text. ToString
 * writes a Cause line and a Code line. Only when there is at least one message does it add a blank
 * line and then each message's own text.
 */
using System.Text;

namespace GalroVex.Shared.Models
{
    public class ErrorContent
    {
        public string Cause { get; set; }
        public string Code { get; set; }
        public ErrorMessage[] Messages { get; set; }

        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append("Cause: ");
            ret.AppendLine(Cause);

            ret.Append("Code: ");
            ret.AppendLine(Code);

            if (Messages != null && Messages.Length > 0)
            {
                ret.AppendLine();
                foreach (var x in Messages)
                {
                    // A null entry appends only an empty line, so a gap in the array does not stop
                    // formatting.
                    ret.AppendLine(x?.ToString());
                }
            }
            return ret.ToString();
        }
    }
}
