/*
 * Two tabs of the date-time picker; Date is the zero default.
 */
namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.DateTimePicker
{
    public enum DateTimeTabs
    {
        Date,
        Time
    }
}
