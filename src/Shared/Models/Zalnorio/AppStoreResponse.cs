/*
 * Reply carrying a single ZalnorioAppLink string.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class AppStoreResponse
    {
        public string ZalnorioAppLink { get; set; }
    }
}
