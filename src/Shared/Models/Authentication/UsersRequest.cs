using GalroVex.Shared.Models.Authentication;

namespace GalroVex.Shared.Models.Authentication
{
    public class UsersRequest : AuthRequest
    {
        /// <summary>
        /// Gets or sets the text for search.
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Gets or sets the maximum size.
        /// </summary>
        public int? MaxSize { get; set; }
    }
}
