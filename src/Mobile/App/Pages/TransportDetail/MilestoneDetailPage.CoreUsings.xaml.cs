using GalroVex.Mobile.Core;
using GalroVex.Mobile.Core.Strings;
using GalroVex.Mobile.Core.Enums;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Media;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using GalroVex.Mobile.Core.Entities;
using GalroVex.Mobile.Core.Helpers;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MilestoneDetailPage : TemplatedBasePage
{
}
