// Stand-in for the Plugin.Maui.Calendar library: a month calendar. The header (built from
// HeaderSectionTemplate, bound to the calendar) moves the shown month with PrevLayoutUnitCommand and
// NextLayoutUnitCommand and shows LayoutUnitText and Year; tapping a day within MinimumDate and
// MaximumDate sets SelectedDate.
using System.Globalization;
using System.Windows.Input;

namespace Plugin.Maui.Calendar.Controls;

public enum DaysTitleMaxLength
{
    OneChar = 1,
}

public class Calendar : ContentView
{
    public static readonly BindableProperty CultureProperty = Create(nameof(Culture), typeof(CultureInfo), CultureInfo.CurrentCulture);
    public static readonly BindableProperty MinimumDateProperty = Create(nameof(MinimumDate), typeof(DateTime), DateTime.MinValue);
    public static readonly BindableProperty MaximumDateProperty = Create(nameof(MaximumDate), typeof(DateTime), DateTime.MaxValue);
    public static readonly BindableProperty DaysLabelStyleProperty = Create(nameof(DaysLabelStyle), typeof(Style), null);
    public static readonly BindableProperty DaysTitleLabelStyleProperty = Create(nameof(DaysTitleLabelStyle), typeof(Style), null);
    public static readonly BindableProperty DaysTitleColorProperty = Create(nameof(DaysTitleColor), typeof(Color), Colors.Black);
    public static readonly BindableProperty DeselectedDayTextColorProperty = Create(nameof(DeselectedDayTextColor), typeof(Color), Colors.Black);
    public static readonly BindableProperty DisabledDayColorProperty = Create(nameof(DisabledDayColor), typeof(Color), Colors.Gray);
    public static readonly BindableProperty OtherMonthDayColorProperty = Create(nameof(OtherMonthDayColor), typeof(Color), Colors.Gray);
    public static readonly BindableProperty SelectedDayBackgroundColorProperty = Create(nameof(SelectedDayBackgroundColor), typeof(Color), Colors.Blue);
    public static readonly BindableProperty TodayFillColorProperty = Create(nameof(TodayFillColor), typeof(Color), Colors.Transparent);
    public static readonly BindableProperty TodayOutlineColorProperty = Create(nameof(TodayOutlineColor), typeof(Color), Colors.Transparent);
    public static readonly BindableProperty TodayTextColorProperty = Create(nameof(TodayTextColor), typeof(Color), Colors.Black);
    public static readonly BindableProperty DaysTitleMaximumLengthProperty = Create(nameof(DaysTitleMaximumLength), typeof(DaysTitleMaxLength), DaysTitleMaxLength.OneChar);
    public static readonly BindableProperty OtherMonthDayIsVisibleProperty = Create(nameof(OtherMonthDayIsVisible), typeof(bool), true);
    public static readonly BindableProperty DisableSwipeDetectionProperty = BindableProperty.Create(nameof(DisableSwipeDetection), typeof(bool), typeof(Calendar), false);
    public static readonly BindableProperty FooterSectionVisibleProperty = BindableProperty.Create(nameof(FooterSectionVisible), typeof(bool), typeof(Calendar), true);
    public static readonly BindableProperty ShowMonthPickerProperty = BindableProperty.Create(nameof(ShowMonthPicker), typeof(bool), typeof(Calendar), true);

    public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
        nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((Calendar)b).OnSelectedDateChanged((DateTime?)n));

    public static readonly BindableProperty HeaderSectionTemplateProperty = BindableProperty.Create(
        nameof(HeaderSectionTemplate), typeof(DataTemplate), typeof(Calendar), null,
        propertyChanged: (b, o, n) => ((Calendar)b).OnHeaderSectionTemplateChanged((DataTemplate)n));

    private readonly ContentView _headerHost = new ContentView();
    private readonly Grid _daysTitles = new Grid();
    private readonly Grid _days = new Grid();
    private DateTime _shownMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

    public Calendar()
    {
        PrevLayoutUnitCommand = new Command(() => ShowMonth(_shownMonth.AddMonths(-1)));
        NextLayoutUnitCommand = new Command(() => ShowMonth(_shownMonth.AddMonths(1)));
        for (var i = 0; i < 7; i++)
        {
            _daysTitles.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            _days.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
        }

        Content = new VerticalStackLayout { Children = { _headerHost, _daysTitles, _days } };
        Refresh();
    }

    public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty); set => SetValue(CultureProperty, value); }

    public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }

    public DateTime MaximumDate { get => (DateTime)GetValue(MaximumDateProperty); set => SetValue(MaximumDateProperty, value); }

    public DateTime? SelectedDate { get => (DateTime?)GetValue(SelectedDateProperty); set => SetValue(SelectedDateProperty, value); }

    public Style DaysLabelStyle { get => (Style)GetValue(DaysLabelStyleProperty); set => SetValue(DaysLabelStyleProperty, value); }

    public Style DaysTitleLabelStyle { get => (Style)GetValue(DaysTitleLabelStyleProperty); set => SetValue(DaysTitleLabelStyleProperty, value); }

    public Color DaysTitleColor { get => (Color)GetValue(DaysTitleColorProperty); set => SetValue(DaysTitleColorProperty, value); }

    public Color DeselectedDayTextColor { get => (Color)GetValue(DeselectedDayTextColorProperty); set => SetValue(DeselectedDayTextColorProperty, value); }

    public Color DisabledDayColor { get => (Color)GetValue(DisabledDayColorProperty); set => SetValue(DisabledDayColorProperty, value); }

    public Color OtherMonthDayColor { get => (Color)GetValue(OtherMonthDayColorProperty); set => SetValue(OtherMonthDayColorProperty, value); }

    public Color SelectedDayBackgroundColor { get => (Color)GetValue(SelectedDayBackgroundColorProperty); set => SetValue(SelectedDayBackgroundColorProperty, value); }

    public Color TodayFillColor { get => (Color)GetValue(TodayFillColorProperty); set => SetValue(TodayFillColorProperty, value); }

    /// <summary>
    /// This stub stores the colour but never draws it; the library outlines today's day in this
    /// colour.
    /// </summary>
    public Color TodayOutlineColor { get => (Color)GetValue(TodayOutlineColorProperty); set => SetValue(TodayOutlineColorProperty, value); }

    public Color TodayTextColor { get => (Color)GetValue(TodayTextColorProperty); set => SetValue(TodayTextColorProperty, value); }

    public DaysTitleMaxLength DaysTitleMaximumLength { get => (DaysTitleMaxLength)GetValue(DaysTitleMaximumLengthProperty); set => SetValue(DaysTitleMaximumLengthProperty, value); }

    public bool OtherMonthDayIsVisible { get => (bool)GetValue(OtherMonthDayIsVisibleProperty); set => SetValue(OtherMonthDayIsVisibleProperty, value); }

    // No swipe gestures on this host; the flag is kept as set.
    public bool DisableSwipeDetection { get => (bool)GetValue(DisableSwipeDetectionProperty); set => SetValue(DisableSwipeDetectionProperty, value); }

    // The app hides the footer; the stand-in has none, so the flag is kept as set.
    public bool FooterSectionVisible { get => (bool)GetValue(FooterSectionVisibleProperty); set => SetValue(FooterSectionVisibleProperty, value); }

    public bool ShowMonthPicker { get => (bool)GetValue(ShowMonthPickerProperty); set => SetValue(ShowMonthPickerProperty, value); }

    public DataTemplate HeaderSectionTemplate { get => (DataTemplate)GetValue(HeaderSectionTemplateProperty); set => SetValue(HeaderSectionTemplateProperty, value); }

    public ICommand PrevLayoutUnitCommand { get; }

    public ICommand NextLayoutUnitCommand { get; }

    public int Month => _shownMonth.Month;

    public int Year => _shownMonth.Year;

    public string LayoutUnitText => (Culture ?? CultureInfo.CurrentCulture).DateTimeFormat.GetMonthName(Month);

    // Every appearance property rebuilds the days when it changes.
    private static BindableProperty Create(string name, Type type, object defaultValue)
    {
        return BindableProperty.Create(name, type, typeof(Calendar), defaultValue,
            propertyChanged: (b, o, n) => ((Calendar)b).Refresh());
    }

    private void OnSelectedDateChanged(DateTime? date)
    {
        if (date.HasValue)
        {
            ShowMonth(date.Value);
        }
        else
        {
            Refresh();
        }
    }

    private void OnHeaderSectionTemplateChanged(DataTemplate template)
    {
        var header = template?.CreateContent() as View;
        if (header != null)
        {
            header.BindingContext = this;
        }

        _headerHost.Content = header;
    }

    private void ShowMonth(DateTime date)
    {
        var month = new DateTime(date.Year, date.Month, 1);
        if (month != _shownMonth)
        {
            _shownMonth = month;
            OnPropertyChanged(nameof(Month));
            OnPropertyChanged(nameof(Year));
            OnPropertyChanged(nameof(LayoutUnitText));
        }

        Refresh();
    }

    private void Refresh()
    {
        var culture = Culture ?? CultureInfo.CurrentCulture;
        var firstDay = (int)culture.DateTimeFormat.FirstDayOfWeek;
        var titleLength = (int)DaysTitleMaximumLength;
        _daysTitles.Clear();
        for (var column = 0; column < 7; column++)
        {
            var name = culture.DateTimeFormat.AbbreviatedDayNames[(firstDay + column) % 7];
            var title = new Label { Style = DaysTitleLabelStyle, HorizontalTextAlignment = TextAlignment.Center };
            title.Text = name.Length > titleLength ? name.Substring(0, titleLength) : name;
            title.TextColor = DaysTitleColor;
            _daysTitles.Add(title, column, 0);
        }

        _days.Clear();
        _days.RowDefinitions.Clear();
        var lead = ((int)_shownMonth.DayOfWeek - firstDay + 7) % 7;
        var start = _shownMonth.AddDays(-lead);
        var weeks = (lead + DateTime.DaysInMonth(_shownMonth.Year, _shownMonth.Month) + 6) / 7;
        for (var row = 0; row < weeks; row++)
        {
            _days.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            for (var column = 0; column < 7; column++)
            {
                var day = start.AddDays(row * 7 + column);
                var label = CreateDay(day);
                if (label != null)
                {
                    _days.Add(label, column, row);
                }
            }
        }
    }

    private Label CreateDay(DateTime day)
    {
        var inMonth = day.Month == _shownMonth.Month;
        if (!inMonth && !OtherMonthDayIsVisible)
        {
            return null;
        }

        var label = new Label
        {
            Style = DaysLabelStyle,
            Text = day.Day.ToString(Culture ?? CultureInfo.CurrentCulture),
            HorizontalTextAlignment = TextAlignment.Center,
        };
        var enabled = day >= MinimumDate.Date && day <= MaximumDate.Date;
        if (!enabled)
        {
            label.TextColor = DisabledDayColor;
            return label;
        }

        if (SelectedDate?.Date == day)
        {
            label.TextColor = Colors.White;
            label.BackgroundColor = SelectedDayBackgroundColor;
        }
        else if (day == DateTime.Today)
        {
            label.TextColor = TodayTextColor;
            label.BackgroundColor = TodayFillColor;
        }
        else
        {
            label.TextColor = inMonth ? DeselectedDayTextColor : OtherMonthDayColor;
        }

        label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedDate = day) });
        return label;
    }
}
