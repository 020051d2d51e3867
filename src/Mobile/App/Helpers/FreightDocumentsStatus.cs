/*
 * Five states for freight documents; Hidden is 0 and so the default value.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum FreightDocumentsStatus
    {
        Hidden,
        New,
        Loading,
        Error,
        Ok
    }
}
