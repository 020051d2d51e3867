/*
 * Static holder that returns a fixed custom URI scheme string for the Zalnorio app.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class ZalnorioApp
    {
        public static string ZalnorioAppUriScheme { get { return "verooapp://trs"; } }

    }
}
