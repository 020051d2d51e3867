/*
 * Builds the transports overview page from XAML, then hands its content grid to GetAppSurvey.
 */
namespace GalroVex.Mobile.App.Pages.Transports;

public partial class TransportsOverviewPage : TemplatedBasePage
{
    public TransportsOverviewPage()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which is what assigns contentGrid from the XAML.
        GetAppSurvey(contentGrid);
    }
}
