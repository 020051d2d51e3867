/*
 * Wraps one loading time in a tuple with a true flag, so the caller gets the value already paired
 * with that flag.
 */
using GalroVex.Mobile.App.PageModels.TransportDetail;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class MilestoneDetailPage : TemplatedBasePage
{
    private sealed partial class LoadingTimeHelpers
    {
        internal sealed partial class Projections
        {
            private static (LoadingTimeExtended, bool) ToSelected(LoadingTimeExtended loadingTime)
            {
                // The input is returned as is, null included, and the flag is always true.
                return (loadingTime, true);
            }
        }
    }
}
