/*
 * Code-behind for a calendar header template that updates the visibility of the month-navigation
 * arrows after an arrow tap. The handler fetches the shared DatePickerArrow from application
 * resources and compares the calendar's displayed month with the current month. It then sets the
 * two flags according to the endpoint stored on that object. DatePickerCalendar must be assigned
 * before any tap, because the handler reads its Month.
 */
namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail.DateTimePicker.Controls
{
    public partial class DatePickerHeader : DataTemplate
    {
        public Plugin.Maui.Calendar.Controls.Calendar DatePickerCalendar { get; set; }

        public DatePickerHeader()
        {
            InitializeComponent();
        }

        private void OnArrowTapped(object sender, EventArgs e)
        {
            // Only month numbers are compared, not years; in January, AddMonths(-1).Month is 12,
            // so a displayed December counts as the previous month.
            var ActualMonth = DateTime.Now.Month;

            // The resource indexer throws if the key is missing, and the cast throws if the stored
            // object is another type.
            DatePickerArrow datePickerArrow = (DatePickerArrow)App.Current.Resources["DatePickerArrow"];

            // Confirming a milestone action allows only the current month and the one before it; in
            // any other month the arrows keep their last state.
            if (datePickerArrow.TransportDetailEndpoint == Helpers.TransportDetailEndpoint.SubmitMilestoneAction)
            {
                // On the current month, only back navigation is offered, so the calendar cannot
                // move into the future.
                if(DatePickerCalendar.Month == ActualMonth)
                {
                    datePickerArrow.IsVisibleLeftArrow = true;
                    datePickerArrow.IsVisibleRightArrow = false;
                }
                else if(DatePickerCalendar.Month == DateTime.Now.AddMonths(-1).Month)
                {
                    datePickerArrow.IsVisibleLeftArrow = false;
                    datePickerArrow.IsVisibleRightArrow = true;
                }
            }
            else if(datePickerArrow.TransportDetailEndpoint == Helpers.TransportDetailEndpoint.SubmitMilestoneMeta)
            {
                // For milestone metadata, forward navigation is always offered, and back
                // navigation is hidden only on the current month; for example, showing March when
                // it is March hides the left arrow.
                datePickerArrow.IsVisibleRightArrow = true;

                if (DatePickerCalendar.Month == ActualMonth)
                    datePickerArrow.IsVisibleLeftArrow = false;
                else
                    datePickerArrow.IsVisibleLeftArrow = true;
            }
        }
    }
}
