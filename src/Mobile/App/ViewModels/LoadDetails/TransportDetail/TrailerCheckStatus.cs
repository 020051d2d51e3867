/*
 * Seven trailer check states; None is the zero default, and three Open variants add extra
 * conditions.
 */
namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail
{
    public enum TrailerCheckStatus
    {
        None,
        Open,
        OpenAndFirstMilestonePlannedDateInFuture,
        OpenAndFreightDocumentsUploaded,
        Ok,
        Damage,
        NotPossible
    }
}
