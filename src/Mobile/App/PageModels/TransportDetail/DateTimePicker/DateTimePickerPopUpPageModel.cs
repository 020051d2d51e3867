/*
 * Opens a date-time picker popup and prepares its calendar from the data passed to Init. The
 * constructor creates a CalendarViewModel and puts a new DatePickerArrow into the app-wide
 * resources. Init reads that same arrow back, shows the left or right arrow for the endpoint, then
 * hands the dates, locale, endpoint, transport and subject to the calendar.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.DateTimePicker;
using GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker.Controls;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.TransportDetail.DateTimePicker
{
    public class DateTimePickerPopUpPageModel : PopupBasePageModel
    {
        private CalendarViewModel _calendarViewModel;
        public CalendarViewModel CalendarViewModel
        {
            get => _calendarViewModel;
            set
            {
                if (Equals(_calendarViewModel, value))
                {
                    return;
                }

                _calendarViewModel = value;
                RaisePropertyChanged(nameof(CalendarViewModel));
            }
        }
        public DateTimePickerPopUpPageModel()
        {
            CalendarViewModel = new CalendarViewModel();
            // Replaced on each construction, so every popup starts with a new arrow object. Init
            // looks it up again by this same key.
            Microsoft.Maui.Controls.Application.Current.Resources["DatePickerArrow"] = new DatePickerArrow();
        }

        public override async void Init(object initData)
        {
            base.Init(initData);

            // initData is expected as [min date, max date, locale, endpoint, transport view model]
            // plus an optional subject. A null initData returns before the calendar is
            // initialised.
            var data = (object[])initData;
            if (initData == null)
                return;

            var minDate = (DateTime)(data[0]);
            var maxDate = (DateTime)(data[1]);
            var locale = (string)data[2];
            var endpoint = (TransportDetailEndpoint)(data[3]);
            var transportViewModel = (TransportDetailViewModel)data[4];
            // Subject is read only when the array has exactly six entries; with five it is null.
            var subject = data.Length == 6 ? (string)data[5] : null;

            DatePickerArrow datePickerArrow = Microsoft.Maui.Controls.Application.Current.Resources["DatePickerArrow"] as DatePickerArrow;
            // Only the two milestone endpoints turn on an arrow flag. Any other endpoint leaves
            // both flags untouched.
            switch (endpoint)
            {
                case TransportDetailEndpoint.SubmitMilestoneAction:
                    datePickerArrow.TransportDetailEndpoint = TransportDetailEndpoint.SubmitMilestoneAction;
                    datePickerArrow.IsVisibleLeftArrow = true;
                    break;
                case TransportDetailEndpoint.SubmitMilestoneMeta:
                    datePickerArrow.TransportDetailEndpoint = TransportDetailEndpoint.SubmitMilestoneMeta;
                    datePickerArrow.IsVisibleRightArrow = true;
                    break;
                default:
                    break;
            }
            // Init is async void, so its caller cannot wait for the calendar data to finish
            // loading.
            await CalendarViewModel.InitialiseData(minDate, maxDate, locale, endpoint, transportViewModel, subject);
        }
    }
}
