/*
 * Code-behind for a MAUI content view whose layout is defined in XAML compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimePickerTabView : ContentView
    {
        public TimePickerTabView()
        {
            // Loads the controls declared in the paired XAML; without this call the view has no
            // content.
            InitializeComponent();
        }
    }
}
