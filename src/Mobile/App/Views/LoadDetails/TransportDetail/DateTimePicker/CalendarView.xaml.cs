/*
 * Code-behind for a MAUI content view whose layout is defined in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Newtonsoft.Json.Linq;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.DateTimePicker;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarView : ContentView
    {
        public CalendarView()
        {
            // Builds the XAML-declared children; without this call the view would show nothing.
            InitializeComponent ();
        }
    }
}
