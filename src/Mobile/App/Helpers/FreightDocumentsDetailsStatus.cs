/*
 * Eight states for freight document details; Undefined is 0 and so the default value.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public enum FreightDocumentsDetailsStatus
    {
        Undefined,
        New,
        NewOriginal,
        Open,
        Declined,
        OpenOriginal,
        DeclinedOriginal,
        Archived
    }
}
