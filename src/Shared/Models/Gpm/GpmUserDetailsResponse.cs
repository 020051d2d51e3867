/*
 * Response pairing a person record with an optional list of messages.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public class GpmUserDetailsResponse
    {
        public List<ResponseMessage> Messages { get; set; }
        public GpmPerson Person { get; set; }
        /// <summary>
        /// Json.NET calls ShouldSerializeMessages by naming convention. It returns false for null
        /// Messages (null &gt; 0 is false) and for an empty list, so the Messages key is left out
        /// of the JSON in both cases.
        /// </summary>
        public bool ShouldSerializeMessages()
        {
            return Messages?.Count > 0;
        }
    }
}
