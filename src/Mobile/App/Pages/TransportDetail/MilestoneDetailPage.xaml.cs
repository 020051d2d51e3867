using AsyncAwaitBestPractices;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.Controls.Xaml;
using SkiaSharp.Extended.UI.Controls;

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MilestoneDetailPage : TemplatedBasePage
    {
    }
}
