/*
 * Two check-in states; Open is zero, so new values start Open.
 */
namespace GalroVex.Shared.Models.Loads;

public enum CheckInStatus
{
    Open,
    Completed
}
