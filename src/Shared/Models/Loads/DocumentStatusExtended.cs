/*
 * Adds OpenOriginal and RejectedOriginal to the DocumentStatus states, so numbers after Open
 * differ, e.g. New is 3 here but 2 there.
 */
namespace GalroVex.Shared.Models.Loads;

public enum DocumentStatusExtended
{
    Undefined,
    Open,
    OpenOriginal,
    New,
    Rejected,
    RejectedOriginal,
    Archived
}
