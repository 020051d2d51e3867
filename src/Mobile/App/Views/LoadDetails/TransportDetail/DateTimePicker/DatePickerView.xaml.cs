/*
 * Shows a date picker calendar and gives its header control a reference back to that calendar.
 */
namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker;

public partial class DatePickerView : ContentView
{
    public DatePickerView()
    {
        // Must run first, because it creates DatePickerCalendar, whose header template the next
        // line casts and links.
        InitializeComponent();
        ((Controls.DatePickerHeader)DatePickerCalendar.HeaderSectionTemplate).DatePickerCalendar = DatePickerCalendar;
    }
}
