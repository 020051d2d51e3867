/*
 * The two values Source and Dest select which side a country choice applies to.
 */
namespace GalroVex.Mobile.App.PageModels.ContactPerson
{
    public enum SelectCountryType
    {
        Source,
        Dest
    }
}
