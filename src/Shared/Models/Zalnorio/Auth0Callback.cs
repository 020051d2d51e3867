/*
 * Three Auth0 callback outcomes; Ok is the zero default.
 */
namespace GalroVex.Shared.Models.Zalnorio
{
    public enum Auth0Callback
    {
        Ok,
        AlreadyConnected,
        RequestNotFound
    }
}
