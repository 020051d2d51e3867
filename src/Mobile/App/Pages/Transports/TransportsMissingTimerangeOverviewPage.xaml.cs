/*
 * Builds the page from XAML, then passes its contentGrid to GetAppSurvey.
 */
namespace GalroVex.Mobile.App.Pages.Transports;

public partial class TransportsMissingTimerangeOverviewPage : TemplatedBasePage
{
    public TransportsMissingTimerangeOverviewPage()
    {
        InitializeComponent();
        
        // contentGrid is assigned by InitializeComponent, so this call must come after it.
        GetAppSurvey(contentGrid);
    }
}
