/*
 * Drives a page for picking a date and time for a transport milestone. InitialiseData must run
 * first: it stores the range, time zone, endpoint and parent view model, sets the culture from the
 * selected language, builds the tab, cancel and OK commands through OnPositionChanged, and seeds
 * SelectedDate with the current time in the stop's zone. Each change to SelectedDate rebuilds the
 * split display strings and re-runs CheckSelectedDateAvailability, which colors the hour and
 * minute entries and enables or disables OK depending on the endpoint. Position switches between
 * the date tab (0) and the time tab (1), and the hour and minute entries write back into
 * SelectedDate when they lose focus. OK pops the page and returns the chosen date with the parent
 * view model, while cancel pops it with no data.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Views.CustomViews;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.DateTimePicker
{
    public class CalendarViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Used once, in InitialiseData, to read the selected language that sets Culture.
        /// </summary>
        private readonly ILanguageService _languageService;

        /// <summary>
        /// Supplies the translated Cancel and OK captions in OnPositionChanged.
        /// </summary>
        private readonly ITranslationService _translationService;

        /// <summary>
        /// Selects the rule CheckSelectedDateAvailability applies; any value other than the two
        /// milestone endpoints leaves OK enabled.
        /// </summary>
        private TransportDetailEndpoint _transportDetailEndpoint;

        /// <summary>
        /// When this is null, Ok sends no analytics event after closing.
        /// </summary>
        private string _milestoneAction;

        #endregion
        #region Property

        /// <summary>
        /// Starts true to match Position's default of 0, the date tab.
        /// </summary>
        private bool _isVisibleDatePickerTab = true;
        public bool IsVisibleDatePickerTab
        {
            get => _isVisibleDatePickerTab;
            set
            {
                if (_isVisibleDatePickerTab == value)
                {
                    return;
                }

                _isVisibleDatePickerTab = value;
                OnPropertyChanged(nameof(IsVisibleDatePickerTab));
            }
        }

        private bool _isVisibleTimePickerTab;
        public bool IsVisibleTimePickerTab
        {
            get => _isVisibleTimePickerTab;
            set
            {
                if (_isVisibleTimePickerTab == value)
                {
                    return;
                }

                _isVisibleTimePickerTab = value;
                OnPropertyChanged(nameof(IsVisibleTimePickerTab));
            }
        }

        private string _datePickerIcon;
        public string DatePickerIcon
        {
            get => _datePickerIcon;
            set
            {
                if (string.Equals(_datePickerIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _datePickerIcon = value;
                OnPropertyChanged(nameof(DatePickerIcon));
            }
        }

        /// <summary>
        /// Stays invariant until InitialiseData replaces it with the culture of the selected
        /// language; OnSelectedDateChanged formats with the current thread culture, not with this
        /// property.
        /// </summary>
        private CultureInfo _culture = CultureInfo.InvariantCulture;
        public CultureInfo Culture
        {
            get => _culture;
            set
            {
                if (Equals(_culture, value))
                {
                    return;
                }

                _culture = value;
                OnPropertyChanged(nameof(Culture));
            }
        }

        /// <summary>
        /// Handed back unchanged by Ok, and also the source of the position number for the
        /// analytics event.
        /// </summary>
        private TransportDetailViewModel _transportDetailViewModel;
        public TransportDetailViewModel TransportDetailViewModel
        {
            get => _transportDetailViewModel;
            set
            {
                if (Equals(_transportDetailViewModel, value))
                {
                    return;
                }

                _transportDetailViewModel = value;
                OnPropertyChanged(nameof(TransportDetailViewModel));
            }
        }

        private DateTime _selectedDate;
        /// <summary>
        /// Every real change re-derives the display fields and re-validates, including the rebuilds
        /// done when the hour or minute entry loses focus.
        /// </summary>
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                if (DateTime.Equals(_selectedDate, value))
                {
                    return;
                }

                _selectedDate = value;
                // This runs before the SelectedDate notification, so the derived strings and the
                // OK state are already updated when bindings react to SelectedDate itself.
                OnSelectedDateChanged();
                OnPropertyChanged(nameof(SelectedDate));
            }
        }


        /// <summary>
        /// Splits SelectedDate into the bound display parts. Example: a value at 14:07 gives
        /// SelectedHourMinute "14:07", SelectedHour "14" and SelectedMinute "07". SelectedDayMonth
        /// is the two-digit day, a dot, a space, the abbreviated month name and a dot.
        /// </summary>
        private void OnSelectedDateChanged()
        {
            SelectedDayMonth = SelectedDate.ToString("dd. MMM.");
            SelectedHourMinute = SelectedDate.ToString("HH:mm");
            SelectedYear = SelectedDate.Year;
            SelectedHour = SelectedDate.ToString("HH");
            SelectedMinute = SelectedDate.ToString("mm");
            // Validation runs on every date change, so moving the date while on the date tab also
            // updates the OK button.
            CheckSelectedDateAvailability();
        }

        private string _selectedDayMonth;
        public string SelectedDayMonth
        {
            get => _selectedDayMonth;
            set
            {
                if (string.Equals(_selectedDayMonth, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedDayMonth = value;
                OnPropertyChanged(nameof(SelectedDayMonth));
            }
        }

        /// <summary>
        /// Emphasis for the header part of the active tab: 1 when active, 0.8 when inactive;
        /// ShowDatePicker and ShowTimePicker swap this value with SelectedHourMinuteOpacity.
        /// </summary>
        private double _selectedDayMonthOpacity = 1;
        public double SelectedDayMonthOpacity
        {
            get => _selectedDayMonthOpacity;
            set
            {
                if (_selectedDayMonthOpacity == value)
                {
                    return;
                }

                _selectedDayMonthOpacity = value;
                OnPropertyChanged(nameof(SelectedDayMonthOpacity));
            }
        }

        private string _selectedHourMinute;
        public string SelectedHourMinute
        {
            get => _selectedHourMinute;
            set
            {
                if (string.Equals(_selectedHourMinute, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedHourMinute = value;
                OnPropertyChanged(nameof(SelectedHourMinute));
            }
        }

        private double _selectedHourMinuteOpacity = 0.8;
        public double SelectedHourMinuteOpacity
        {
            get => _selectedHourMinuteOpacity;
            set
            {
                if (_selectedHourMinuteOpacity == value)
                {
                    return;
                }

                _selectedHourMinuteOpacity = value;
                OnPropertyChanged(nameof(SelectedHourMinuteOpacity));
            }
        }

        private int _selectedYear;
        public int SelectedYear
        {
            get => _selectedYear;
            set
            {
                if (_selectedYear == value)
                {
                    return;
                }

                _selectedYear = value;
                OnPropertyChanged(nameof(SelectedYear));
            }
        }

        private string _selectedHour;
        /// <summary>
        /// Holds the editable text, which may be out of range or non-numeric until
        /// HourPickerUnfocus parses it, clamps it and pads it back to two digits.
        /// </summary>
        public string SelectedHour
        {
            get => _selectedHour;
            set
            {
                if (string.Equals(_selectedHour, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedHour = value;
                OnPropertyChanged(nameof(SelectedHour));
            }
        }

        private string _selectedMinute;

        public string SelectedMinute
        {
            get => _selectedMinute;
            set
            {
                if (string.Equals(_selectedMinute, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedMinute = value;
                OnPropertyChanged(nameof(SelectedMinute));
            }
        }

        /// <summary>
        /// Must be assigned before ShowTimePicker runs, because that method enables and focuses it
        /// without a null check.
        /// </summary>
        private LoginEntry _hourPicker;
        public LoginEntry HourPicker
        {
            get => _hourPicker;
            set
            {
                if (Equals(_hourPicker, value))
                {
                    return;
                }

                _hourPicker = value;
                OnPropertyChanged(nameof(HourPicker));
            }
        }

        /// <summary>
        /// CheckSelectedDateAvailability switches this to the error color when the chosen moment is
        /// rejected, and back to TextPrimary when it passes.
        /// </summary>
        private Color _hourPickerTextColor = Colors.TextPrimary;
        public Color HourPickerTextColor
        {
            get => _hourPickerTextColor;
            set
            {
                if (Equals(_hourPickerTextColor, value))
                {
                    return;
                }

                _hourPickerTextColor = value;
                OnPropertyChanged(nameof(HourPickerTextColor));
            }
        }

        /// <summary>
        /// Starts highlighted as if the hour entry had focus; the focus commands move the highlight
        /// between the two entries.
        /// </summary>
        private Color _hourPickerBackgroundColor = Colors.Primary;
        public Color HourPickerBackgroundColor
        {
            get => _hourPickerBackgroundColor;
            set
            {
                if (Equals(_hourPickerBackgroundColor, value))
                {
                    return;
                }

                _hourPickerBackgroundColor = value;
                OnPropertyChanged(nameof(HourPickerBackgroundColor));
            }
        }


        private LoginEntry _minutePicker;
        public LoginEntry MinutePicker
        {
            get => _minutePicker;
            set
            {
                if (Equals(_minutePicker, value))
                {
                    return;
                }

                _minutePicker = value;
                OnPropertyChanged(nameof(MinutePicker));
            }
        }

        private Color _minutePickerTextColor = Colors.TextPrimary;
        public Color MinutePickerTextColor
        {
            get => _minutePickerTextColor;
            set
            {
                if (Equals(_minutePickerTextColor, value))
                {
                    return;
                }

                _minutePickerTextColor = value;
                OnPropertyChanged(nameof(MinutePickerTextColor));
            }
        }

        private Color _minutePickerBackgroundColor = Colors.White;
        public Color MinutePickerBackgroundColor
        {
            get => _minutePickerBackgroundColor;
            set
            {
                if (Equals(_minutePickerBackgroundColor, value))
                {
                    return;
                }

                _minutePickerBackgroundColor = value;
                OnPropertyChanged(nameof(MinutePickerBackgroundColor));
            }
        }

        /// <summary>
        /// This value and MinimumDate are only stored and announced for binding; nothing in this
        /// class clamps SelectedDate to them.
        /// </summary>
        private DateTime _maximumDate;
        public DateTime MaximumDate
        {
            get => _maximumDate;
            set
            {
                if (DateTime.Equals(_maximumDate, value))
                {
                    return;
                }

                _maximumDate = value;
                OnPropertyChanged(nameof(MaximumDate));
            }
        }

        private DateTime _minimumDate;
        public DateTime MinimumDate
        {
            get => _minimumDate;
            set
            {
                if (DateTime.Equals(_minimumDate, value))
                {
                    return;
                }

                _minimumDate = value;
                OnPropertyChanged(nameof(MinimumDate));
            }
        }

        private string _zeitzone;
        /// <summary>
        /// The time zone identifier passed to GetMilestoneZoneDateTime, both for the starting value
        /// and for every availability check.
        /// </summary>
        public string Zeitzone
        {
            get => _zeitzone;
            set
            {
                if (string.Equals(_zeitzone, value, StringComparison.Ordinal))
                {
                    return;
                }

                _zeitzone = value;
                OnPropertyChanged(nameof(Zeitzone));
            }
        }


        private string _timePickerIcon;
        public string TimePickerIcon
        {
            get => _timePickerIcon;
            set
            {
                if (string.Equals(_timePickerIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                _timePickerIcon = value;
                OnPropertyChanged(nameof(TimePickerIcon));
            }
        }


        private Color _datePickerBtnColor;
        public Color DatePickerBtnColor
        {
            get => _datePickerBtnColor;
            set
            {
                if (Equals(_datePickerBtnColor, value))
                {
                    return;
                }

                _datePickerBtnColor = value;
                OnPropertyChanged(nameof(DatePickerBtnColor));
            }
        }

        private Color _timePickerBtnColor;
        public Color TimePickerBtnColor
        {
            get => _timePickerBtnColor;
            set
            {
                if (Equals(_timePickerBtnColor, value))
                {
                    return;
                }

                _timePickerBtnColor = value;
                OnPropertyChanged(nameof(TimePickerBtnColor));
            }
        }

        private string _cancelText;
        public string CancelText
        {
            get => _cancelText;
            set
            {
                if (string.Equals(_cancelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cancelText = value;
                OnPropertyChanged(nameof(CancelText));
            }
        }

        private string _okText;
        public string OkText
        {
            get => _okText;
            set
            {
                if (string.Equals(_okText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _okText = value;
                OnPropertyChanged(nameof(OkText));
            }
        }

        private ICommand _hourPickerFocusedCommand;
        public ICommand HourPickerFocusedCommand
        {
            get => _hourPickerFocusedCommand;
            set
            {
                if (Equals(_hourPickerFocusedCommand, value))
                {
                    return;
                }

                _hourPickerFocusedCommand = value;
                OnPropertyChanged(nameof(HourPickerFocusedCommand));
            }
        }

        private ICommand _hourPickerUnfocusedCommand;
        public ICommand HourPickerUnfocusedCommand
        {
            get => _hourPickerUnfocusedCommand;
            set
            {
                if (Equals(_hourPickerUnfocusedCommand, value))
                {
                    return;
                }

                _hourPickerUnfocusedCommand = value;
                OnPropertyChanged(nameof(HourPickerUnfocusedCommand));
            }
        }

        private ICommand _minutePickerFocusedCommand;
        public ICommand MinutePickerFocusedCommand
        {
            get => _minutePickerFocusedCommand;
            set
            {
                if (Equals(_minutePickerFocusedCommand, value))
                {
                    return;
                }

                _minutePickerFocusedCommand = value;
                OnPropertyChanged(nameof(MinutePickerFocusedCommand));
            }
        }

        private ICommand _minutePickerUnfocusedCommand;
        public ICommand MinutePickerUnfocusedCommand
        {
            get => _minutePickerUnfocusedCommand;
            set
            {
                if (Equals(_minutePickerUnfocusedCommand, value))
                {
                    return;
                }

                _minutePickerUnfocusedCommand = value;
                OnPropertyChanged(nameof(MinutePickerUnfocusedCommand));
            }
        }

        private ICommand _showDatePickerCommand;
        public ICommand ShowDatePickerCommand
        {
            get => _showDatePickerCommand;
            set
            {
                if (Equals(_showDatePickerCommand, value))
                {
                    return;
                }

                _showDatePickerCommand = value;
                OnPropertyChanged(nameof(ShowDatePickerCommand));
            }
        }

        private ICommand _showTimePickerCommand;
        public ICommand ShowTimePickerCommand
        {
            get => _showTimePickerCommand;
            set
            {
                if (Equals(_showTimePickerCommand, value))
                {
                    return;
                }

                _showTimePickerCommand = value;
                OnPropertyChanged(nameof(ShowTimePickerCommand));
            }
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }

        private ICommand _okCommand;
        public ICommand OkCommand
        {
            get => _okCommand;
            set
            {
                if (Equals(_okCommand, value))
                {
                    return;
                }

                _okCommand = value;
                OnPropertyChanged(nameof(OkCommand));
            }
        }

        private bool _isEnabledOkCommand;
        /// <summary>
        /// False whenever CheckSelectedDateAvailability rejects SelectedDate; it changes together
        /// with OkCommandTextColor, which turns gray.
        /// </summary>
        public bool IsEnabledOkCommand
        {
            get => _isEnabledOkCommand;
            set
            {
                if (_isEnabledOkCommand == value)
                {
                    return;
                }

                _isEnabledOkCommand = value;
                OnPropertyChanged(nameof(IsEnabledOkCommand));
            }
        }

        private Color _okCommandTextColor = Colors.Primary;
        public Color OkCommandTextColor
        {
            get => _okCommandTextColor;
            set
            {
                if (Equals(_okCommandTextColor, value))
                {
                    return;
                }

                _okCommandTextColor = value;
                OnPropertyChanged(nameof(OkCommandTextColor));
            }
        }
        
        private int _position;
        /// <summary>
        /// 0 is the date tab and 1 is the time tab; the icon and button-color helpers key only on
        /// these two values.
        /// </summary>
        public int Position
        {
            get => _position;
            set
            {
                if (_position == value)
                {
                    return;
                }

                _position = value;
                // This runs only on a real change; InitialiseData calls OnPositionChanged directly
                // because the initial 0 would not trip this setter.
                OnPositionChanged();
                OnPropertyChanged(nameof(Position));
            }
        }

        /// <summary>
        /// Refreshes the tab icons and button colors for the current Position, re-reads the
        /// translated captions, and builds new Command instances for the tab, cancel and OK
        /// buttons. Each call replaces the previous command objects, so their setters raise change
        /// notifications again.
        /// </summary>
        private void OnPositionChanged()
        {
            DatePickerIcon = GetDatePickerIcon();
            TimePickerIcon = GetTimePickerIcon();
            // The argument is the tab index the button belongs to: Accent when it matches
            // Position, Primary otherwise. With Position 1, the date button gets Primary and the
            // time button gets Accent.
            DatePickerBtnColor = GetDateBtnColor(0);
            TimePickerBtnColor = GetTimeBtnColor(1);

            // Captions are translated and then upper-cased with the current culture.
            CancelText = _translationService.Translate("abbrechen", false).ToUpper();
            OkText = _translationService.Translate("ok", false).ToUpper();

            ShowDatePickerCommand = new Command(ShowDatePicker);
            ShowTimePickerCommand = new Command(ShowTimePicker);
            // The async lambdas let a synchronous Command start Close and Ok; the command does not
            // wait for the page pop to finish.
            CancelCommand = new Command(async () => await Close());
            OkCommand = new Command(async () => await Ok());
        }

        #endregion

        #region CTOR

        /// <summary>
        /// Resolves the language and translation services from the app-wide provider and wires the
        /// entry focus commands, which need nothing from InitialiseData. The tab, cancel and OK
        /// commands stay null until InitialiseData runs.
        /// </summary>
        public CalendarViewModel()
        {
            _languageService = App.ServiceProvider.GetService<ILanguageService>() as LanguageService;
            _translationService = App.ServiceProvider.GetService<ITranslationService>() as TranslationService;

            HourPickerFocusedCommand = new Command(HourPickerFocus);
            HourPickerUnfocusedCommand = new Command(HourPickerUnfocus);

            MinutePickerFocusedCommand = new Command(MinutePickerFocus);
            MinutePickerUnfocusedCommand = new Command(MinutePickerUnfocus);
        }

        /// <summary>
        /// Must be awaited before the page is usable. Zeitzone and the endpoint are stored before
        /// SelectedDate is seeded, because setting SelectedDate immediately runs
        /// CheckSelectedDateAvailability, which reads both.
        /// </summary>
        public async Task InitialiseData(DateTime minimumDate, DateTime maximumDate, string zeitzone, TransportDetailEndpoint transportDetailEndpoint, TransportDetailViewModel transportDetailViewModel, string selectedMilestoneAction)
        {
            MinimumDate = minimumDate;
            MaximumDate = maximumDate;
            Zeitzone = zeitzone;
            _milestoneAction = selectedMilestoneAction;
            _transportDetailEndpoint = transportDetailEndpoint;
            TransportDetailViewModel = transportDetailViewModel;

            var language = await _languageService.GetCurrentSelectedLanguage();

            // CreateSpecificCulture maps a neutral name to a specific culture and throws
            // CultureNotFoundException for a name it does not recognise.
            Culture = CultureInfo.CreateSpecificCulture(language);

            // Called directly because Position is still 0, and assigning 0 would not fire the
            // setter; without this call the captions and the tab, cancel and OK commands would
            // stay null.
            OnPositionChanged();

            // Starts at "now" in the stop's zone, which is valid for SubmitMilestoneAction but
            // rejected for SubmitMilestoneMeta since now is not after now.
            SelectedDate = Helpers.TransportDetail.GetMilestoneZoneDateTime(Zeitzone);
        }

        #endregion

        private string GetDatePickerIcon()
        {
            // Shows the active icon only on the date tab, Position 0.
            return Position != 0 ? "tab_date" : "tab_date_active";
        }

        private string GetTimePickerIcon()
        {
            return Position != 1 ? "tab_clock_calendar" : "tab_clock_calendar_active";
        }

        private Color GetDateBtnColor(int i)
        {
            return i != Position ? Colors.Primary : Colors.Accent;
        }

        private Color GetTimeBtnColor(int i)
        {
            return i != Position ? Colors.Primary : Colors.Accent;
        }

        /// <summary>
        /// Returns to the date tab: setting Position refreshes the icons and commands, the tab
        /// visibility swaps, and the day-month header gets full opacity again.
        /// </summary>
        private void ShowDatePicker()
        {
            Position = 0;
            IsVisibleTimePickerTab = false;
            IsVisibleDatePickerTab = true;
            SelectedDayMonthOpacity = 1;
            SelectedHourMinuteOpacity = 0.8;
        }

        /// <summary>
        /// Switches to the time tab, gives the time header full emphasis and moves focus to the
        /// hour entry first.
        /// </summary>
        private void ShowTimePicker()
        {
            Position = 1;
            IsVisibleDatePickerTab = false;
            IsVisibleTimePickerTab = true;
            SelectedHourMinuteOpacity = 1;
            SelectedDayMonthOpacity = 0.8;
            // Both entries are enabled on every switch to this tab; nothing in this class sets
            // them back to disabled.
            HourPicker.IsEnabled = true;
            MinutePicker.IsEnabled = true;
            HourPicker.Focus();
        }

        /// <summary>
        /// Highlights the hour entry and clears the minute one, so only the focused entry shows the
        /// Primary background.
        /// </summary>
        private void HourPickerFocus()
        {
            HourPickerBackgroundColor = Colors.Primary;
            MinutePickerBackgroundColor = Colors.White;
        }

        private void MinutePickerFocus()
        {
            MinutePickerBackgroundColor = Colors.Primary;
            HourPickerBackgroundColor = Colors.White;
        }

        /// <summary>
        /// Normalises the typed hour and writes it into SelectedDate. For example, "7" becomes 7
        /// and is shown as "07", "30" is clamped to 23, and "-4" is clamped to 0. Empty or
        /// non-numeric text fails TryParse, which leaves 0, so it is shown as "00".
        /// </summary>
        private void HourPickerUnfocus()
        {
            HourPickerBackgroundColor = Colors.White;

            _ = int.TryParse(SelectedHour, out var hourInt);
            if (hourInt < 0)
            {
                hourInt = 0;
            }
            if (hourInt > 23)
            {
                hourInt = 23;
            }

            // The D2 format pads the number to two digits.
            SelectedHour = hourInt.ToString("D2");

            // The rebuilt value keeps the day and the minute but sets seconds and milliseconds to
            // zero, so it can differ from the previous SelectedDate even when the hour is
            // unchanged.
            SelectedDate = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day,
                                             hourInt, SelectedDate.Minute, 0, 0);
            // This explicit check covers the case where the rebuilt date equals the current one;
            // the setter then returns early and would not re-validate against the later zone time.
            CheckSelectedDateAvailability();
        }

        /// <summary>
        /// Uses the same normalisation as the hour entry, but the range is 0 to 59: "75" becomes 59
        /// and "5" is shown as "05".
        /// </summary>
        private void MinutePickerUnfocus()
        {
            MinutePickerBackgroundColor = Colors.White;

            _ = int.TryParse(SelectedMinute, out var minuteInt);
            if (minuteInt < 0)
            {
                minuteInt = 0;
            }
            if (minuteInt > 59)
            {
                minuteInt = 59;
            }

            SelectedMinute = minuteInt.ToString("D2");

            SelectedDate = new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day,
                                             SelectedDate.Hour, minuteInt, 0, 0);
            CheckSelectedDateAvailability();
        }

        /// <summary>
        /// Pops the picker without passing data back, so the caller receives no date.
        /// </summary>
        private async Task Close()
        {
            await App.BasePageModel.CoreMethods.PopPageModel(true, false);
        }

        private async Task Ok()
        {
            // The receiving page model gets a two-element array holding SelectedDate first and the
            // parent TransportDetailViewModel second.
            var passedData = new object[] { SelectedDate , TransportDetailViewModel };
            await App.BasePageModel.CoreMethods.PopPageModel(passedData, true, false);
            // The analytics event is logged only after the pop completes and only when a milestone
            // action was supplied; it reads PositionsNummer from the parent's TransportFullInfo.
            if (_milestoneAction != null)
            {
                Analytics.LogFirebaseEventWGSSetInfo(_milestoneAction, TransportDetailViewModel.TransportFullInfo.PositionsNummer);
            }
        }

        /// <summary>
        /// Compares against "now" in the stop's zone, not device time, so a driver in another zone
        /// is judged by local stop time. SubmitMilestoneAction accepts only past or present moments,
        /// SubmitMilestoneMeta only strictly future ones; any other endpoint always passes.
        /// </summary>
        private void CheckSelectedDateAvailability()
        {
            // This is fetched fresh on each call, so the same SelectedDate can pass now and fail
            // later, or the reverse, as the zone time advances.
            var timezoneNow = Helpers.TransportDetail.GetMilestoneZoneDateTime(Zeitzone);

            switch (_transportDetailEndpoint)
            {
                case TransportDetailEndpoint.SubmitMilestoneAction:
                    // Example: with a zone time of 10:00, choosing 10:05 disables OK, while 10:00
                    // or earlier passes.
                    if (SelectedDate > timezoneNow)
                    {
                        HourPickerTextColor = Colors.ErrorStrong;
                        MinutePickerTextColor = Colors.ErrorStrong;
                        OkCommandTextColor = Colors.GrayText;
                        IsEnabledOkCommand = false;
                        return;
                    }
                    break;

                case TransportDetailEndpoint.SubmitMilestoneMeta:
                    // Example: with a zone time of 10:00, 10:00 itself or anything earlier
                    // disables OK, while 10:01 passes.
                    if (SelectedDate <= timezoneNow)
                    {
                        HourPickerTextColor = Colors.ErrorStrong;
                        MinutePickerTextColor = Colors.ErrorStrong;
                        OkCommandTextColor = Colors.GrayText;
                        IsEnabledOkCommand = false;
                        return;
                    }
                    break;
            }

            // Reached for an accepted moment or for an endpoint with no rule; it restores the
            // normal colors and enables OK.
            HourPickerTextColor = Colors.TextPrimary;
            MinutePickerTextColor = Colors.TextPrimary;
            OkCommandTextColor = Colors.Primary;
            IsEnabledOkCommand = true;
        }
    }
}
