/*
 * Hands this view's hour and minute picker controls to whichever calendar view model becomes its
 * binding context.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TimePickerView : ContentView
{
    public TimePickerView()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        var viewModel = BindingContext as ViewModels.LoadDetails.TransportDetail.DateTimePicker.CalendarViewModel;
        // Other or null contexts are ignored, so a previously bound view model keeps its picker
        // references.
        if (viewModel != null)
        {
            viewModel.HourPicker = HourPicker;
            viewModel.MinutePicker = MinutePicker;
        }
    }
}
