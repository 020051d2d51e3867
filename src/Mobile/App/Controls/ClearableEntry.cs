/*
 * Wraps a text entry and a small clear button in one control, and exposes the entry's placeholder,
 * text, keyboard, colors and password mode as bindable properties on the wrapper. The constructor
 * binds each inner entry property by name to the matching wrapper property, with the wrapper as
 * binding context, so values set on the wrapper reach the entry. Tapping the button empties the
 * entry, puts focus back in it and then runs the optional Command, but only if it can execute.
 */
using System.Windows.Input;
using GalroVex.Mobile.App.Views.CustomViews;

namespace GalroVex.Mobile.App.Controls;

public class ClearableEntry : ContentView
{
    /// <summary>
    /// Inner text field that every binding and both focus methods act on; it is created with the
    /// control and never replaced.
    /// </summary>
    SearchEntry _entry = new SearchEntry();

    public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ClearableEntry), string.Empty, BindingMode.TwoWay);

    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ClearableEntry), string.Empty, BindingMode.TwoWay);

    public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(ClearableEntry), Keyboard.Default, BindingMode.TwoWay);

    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ClearableEntry), Helpers.Colors.TextPrimary, BindingMode.TwoWay);

    public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(ClearableEntry), Helpers.Colors.PlaceholderText, BindingMode.TwoWay);

    public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(ClearableEntry), Helpers.Colors.White, BindingMode.TwoWay);

    public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(ClearableEntry), false, BindingMode.TwoWay);

    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ClearableEntry), null, BindingMode.OneWay);

    /// <summary>
    /// Each setter below returns early when the value is unchanged, so no extra change notification
    /// is raised; the object-typed properties compare with Equals.
    /// </summary>
    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set
        {
            if (Placeholder == value)
                return;

            SetValue(PlaceholderProperty, value);
            OnPropertyChanged(nameof(Placeholder));
        }
    }

    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        set
        {
            if (Text == value)
                return;

            SetValue(TextProperty, value);
            OnPropertyChanged(nameof(Text));
        }
    }

    public Keyboard Keyboard
    {
        get => (Keyboard)GetValue(KeyboardProperty);
        set
        {
            if (Equals(Keyboard, value))
                return;

            SetValue(KeyboardProperty, value);
            OnPropertyChanged(nameof(Keyboard));
        }
    }

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set
        {
            if (Equals(TextColor, value))
                return;

            SetValue(TextColorProperty, value);
            OnPropertyChanged(nameof(TextColor));
        }
    }

    public Color PlaceholderColor
    {
        get => (Color)GetValue(PlaceholderColorProperty);
        set
        {
            if (Equals(PlaceholderColor, value))
                return;

            SetValue(PlaceholderColorProperty, value);
            OnPropertyChanged(nameof(PlaceholderColor));
        }
    }

    public Color BackgroundColor
    {
        get => (Color)GetValue(BackgroundColorProperty);
        set
        {
            if (Equals(BackgroundColor, value))
                return;

            SetValue(BackgroundColorProperty, value);
            OnPropertyChanged(nameof(BackgroundColor));
        }
    }

    public bool IsPassword
    {

        get { return (bool)GetValue(IsPasswordProperty); }
        set
        {
            if (IsPassword == value)
                return;

            SetValue(IsPasswordProperty, value);
            OnPropertyChanged(nameof(IsPassword));
        }
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set
        {
            if (Equals(Command, value))
                return;

            SetValue(CommandProperty, value);
            OnPropertyChanged(nameof(Command));
        }
    }


    public ClearableEntry()
    {
        // One star row and one star column make a single cell that the entry and the clear button
        // share.
        var grid = new Grid
        {
            RowSpacing = 0,
            ColumnSpacing = 0,
            RowDefinitions = {
                    new RowDefinition { Height = new GridLength (1, GridUnitType.Star)}
                    },
            ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                    }
        };

        _entry.SetBinding(VisualElement.BackgroundColorProperty, nameof(BackgroundColor));
        _entry.SetBinding(Entry.TextProperty, nameof(Text));
        _entry.SetBinding(Entry.TextColorProperty, nameof(TextColor));
        _entry.SetBinding(Entry.PlaceholderColorProperty, nameof(PlaceholderColor));
        _entry.SetBinding(Entry.PlaceholderProperty, nameof(Placeholder));
        _entry.SetBinding(Entry.KeyboardProperty, nameof(Keyboard));
        _entry.SetBinding(Entry.IsPasswordProperty, nameof(IsPassword));

        // The binding paths above name this control's own properties, and setting the context
        // explicitly keeps them resolving here instead of against a context inherited from the
        // page.
        _entry.BindingContext = this;

        // A 35 by 35 transparent tap area around a 12 by 12 icon, right-aligned and vertically
        // centered so it overlays the entry's trailing edge and gives the small icon a larger
        // target.
        var stackPin = new ContentView()
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End,
            HeightRequest = 35,
            WidthRequest = 35,
            Padding = 0,
            BackgroundColor = Helpers.Colors.Transparent,
            Content = new Microsoft.Maui.Controls.Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 12,
                WidthRequest = 12,
                Aspect = Aspect.AspectFit,
                Source = "header_formdelete"
            }
        };

        var pin1TapGestureRecognizer = new TapGestureRecognizer();
        pin1TapGestureRecognizer.Tapped += Pin1Tap_Tapped;
        stackPin.GestureRecognizers.Add(pin1TapGestureRecognizer);

        // Later children in the same cell draw on top, so the button is added after the entry in
        // order to stay visible and receive taps.
        grid.Add(_entry, 0);
        grid.Add(stackPin, 0);

        Content = grid;
    }

    private void Pin1Tap_Tapped(object sender, EventArgs e)
    {
        // The inner entry is cleared rather than Text itself, and the change reaches Text through
        // the binding; focus returns to the field before Command runs.
        _entry.Text = string.Empty;
        _entry.Focus();
        Execute(Command);
    }

    /// <summary>
    /// Focus and Unfocus forward to the inner entry, so the keyboard targets the text field and not
    /// the wrapper.
    /// </summary>
    public void Focus()
    {
        _entry.Focus();
    }

    public void Unfocus()
    {
        _entry.Unfocus();
    }

    /// <summary>
    /// Runs a command with a null parameter; a null command is ignored, and one whose
    /// CanExecute(null) is false is skipped.
    /// </summary>
    public static void Execute(ICommand command)
    {
        if (command == null)
            return;

        if (command.CanExecute(null))
            command.Execute(null);
    }
}
