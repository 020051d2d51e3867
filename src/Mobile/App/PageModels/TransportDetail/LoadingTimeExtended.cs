/*
 * Wraps a LoadingTime with two flags: whether it is today and whether it is special.
 */
using GalroVex.Shared.Models.LoadingTimes;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class LoadingTimeExtended
{
    public bool IsToday { get; set; }

    public bool IsSpecial { get; set; }

    public LoadingTime LoadingTime { get; set; } = default!;
}
