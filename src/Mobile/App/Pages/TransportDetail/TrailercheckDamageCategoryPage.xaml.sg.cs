/*
 * Adds to the partial page class a private nested state type with an empty constructor.
 */
namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
    {
        private sealed class PageState
        {
            public PageState()
            {
            }
        }
    }
}
