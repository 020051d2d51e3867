/*
 * Gives the milestone page's private nested state class an empty parameterless constructor.
 */
namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    public partial class MilestoneDetailPage : TemplatedBasePage
    {
        private sealed partial class PageState
        {
            public PageState()
            {
            }
        }
    }
}
