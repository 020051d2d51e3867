/*
 * Carries one error message as an id, a text and parameters, and renders them as lines of text.
 */
using System.Text;

namespace GalroVex.Shared.Models
{
    public class ErrorMessage
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string[] Parameters { get; set; }

        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            ret.Append("Id: ");
            ret.AppendLine(Id);

            ret.Append("Text: ");
            ret.AppendLine(Text);

            // The Parameters line is left out when the array is null or empty. Otherwise the
            // values are comma-joined, so ["a","b"] gives "Parameters: a, b".
            if (Parameters != null && Parameters.Length > 0)
            {
                ret.Append("Parameters: ");
                ret.AppendLine(string.Join(", ", Parameters));
            }

            return ret.ToString();
        }
    }
}
