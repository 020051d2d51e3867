/*
 * Load security states; None is zero, so an unset value reads as None.
 */
namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail
{
    public enum LoadSecurityStatus
    {
        None,
        OpenAndFreightDocumentsUploaded
    }
}
