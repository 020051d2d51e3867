using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    [XamlFilePath("Pages\\Transports\\TransportDetail\\MilestoneDetailPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MilestoneDetailPage : TemplatedBasePage
    {

    }
}
