/*
 * Code-behind for a MAUI content view whose XAML layout is compiled at build time.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePickerTabView : ContentView
    {
        public DatePickerTabView()
        {
            // Builds the XAML-declared child elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
