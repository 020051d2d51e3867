using GalroVex.Mobile.Models.Milestone;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MilestoneDetailPage : TemplatedBasePage
    {
    }
}
