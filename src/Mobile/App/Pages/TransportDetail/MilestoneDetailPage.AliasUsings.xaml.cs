using Acr.UserDialogs;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Maui.Converters;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services;
using Microsoft.Maui.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Extensions.DependencyInjection;
using CanvasCorrectionsPage = GalroVex.Mobile.App.Pages.TransportDetail.CorrectionAdjust.CorrectionAdjustCanvasPage;
using Microsoft.Maui.Controls;
using NodaTime;
using GalroVex.Mobile.App.Helpers; 
using Microsoft.Maui.Devices;  
using GalroVex.Mobile.Extensions.Logger;
using LinearGradientBrush = Microsoft.Maui.Controls.Shapes.LinearGradientBrush;
using GradientStop = Microsoft.Maui.Controls.GradientStop;
using System.Runtime.CompilerServices;
using System.Reactive.Linq;
using GalroVex.Mobile.App.Helpers.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App;  

namespace GalroVex.Mobile.App.Pages.TransportDetail
{
    public partial class MilestoneDetailPage : TemplatedBasePage
    {
    } 
}
