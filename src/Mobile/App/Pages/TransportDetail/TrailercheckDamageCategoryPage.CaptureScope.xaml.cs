/*
 * Nests a private sealed CaptureScope class, with an empty parameterless constructor, inside the
 * damage category page.
 */
namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TrailercheckDamageCategoryPage : TemplatedBasePage
{
    private sealed partial class CaptureScope
    {
        public CaptureScope()
        {
        }
    }
}
