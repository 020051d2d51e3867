using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Resources;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using Microsoft.Maui.Layouts;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail;

public partial class TransportDetailView : ContentView
{

}
