/*
 * Static holder that returns a fixed custom URI scheme string for LtApp.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public class LtApp
    {
        public static string LtAppUriScheme { get { return "ltapp://trs"; } }

    }
}
