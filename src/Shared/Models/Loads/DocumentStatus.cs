/*
 * Five document states; Undefined is zero, so unset values read Undefined.
 */
namespace GalroVex.Shared.Models.Loads
{
    public enum DocumentStatus
    {
        Undefined,
        Open,
        New,
        Rejected,
        Archived
    }
}
