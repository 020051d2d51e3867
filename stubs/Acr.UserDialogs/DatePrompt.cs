// Stand-in for the Acr.UserDialogs library: the date picker dialog's settings and result.
namespace Acr.UserDialogs
{
    public class DatePromptConfig
    {
        public string Title { get; set; }

        public DateTime? MinimumDate { get; set; }

        public DateTime? MaximumDate { get; set; }

        public string OkText { get; set; } = "Ok";

        public string CancelText { get; set; } = "Cancel";

        public iOSPickerStyle? iOSPickerStyle { get; set; }
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate)
        {
            Ok = ok;
            SelectedDate = selectedDate;
        }

        public bool Ok { get; }

        public DateTime SelectedDate { get; }
    }
}
