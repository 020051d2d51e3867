/*
 * Three icon choices for times; CALENDAR_CLOCK is the zero default.
 */
namespace GalroVex.Shared.Models.Seltarel;

public enum TimeIcon
{
    CALENDAR_CLOCK,
    TRAIN,
    SHIP
}
