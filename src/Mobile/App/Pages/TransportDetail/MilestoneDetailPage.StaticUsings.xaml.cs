using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.ViewModels.Transports.TransportDetail;
using GalroVex.Mobile.App.Validation;
using GalroVex.Mobile.App.Controls;
using FreshMvvm;
using Microsoft.Maui.Controls.Shapes;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

using static GalroVex.Mobile.App.ViewModels.Transports.TransportDetail.MilestoneDetailTimelineItem;
using static GalroVex.Mobile.App.ViewModels.Transports.TransportDetail.MilestoneDetailHistoryItem;
using GalroVex.Mobile.App.Validators;
using GalroVex.Mobile.App.Helpers.Media;
using GalroVex.Mobile.App.Pages.TransportDetail;
using GalroVex.Mobile.App.ViewModels.TransportationGallery;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MilestoneDetailPage : TemplatedBasePage
{
}
