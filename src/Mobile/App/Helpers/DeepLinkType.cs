/*
 * Two deep link kinds the app tells apart: transport and registration email.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum DeepLinkType
    {
        Transport,
        RegistrationEmail
    }
}
