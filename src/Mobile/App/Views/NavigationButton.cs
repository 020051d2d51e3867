/*
 * A navigation tab made of a button with a centred label over it in one grid cell, and a 4-unit
 * underline strip below. Three bindable properties forward their new values to the inner controls:
 * the command and image source go to the button, and the colour goes to the underline's
 * background. The constructor creates the inner controls, and the change handlers rely on them
 * already existing. The label is exposed as a plain property with no bindable text of its own.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views
{
    public class NavigationButton : ContentView
    {
        /// <summary>
        /// All three properties default to two-way binding, and each change runs its static
        /// handler, which pushes the value into the inner control.
        /// </summary>
        public static readonly BindableProperty ButtonImg1CommandProperty = BindableProperty.Create(nameof(ButtonImg1Command), typeof(Command), typeof(NavigationButton), default, BindingMode.TwoWay, propertyChanged: OnButtonImg1CommandPropertyChanged);
        public static readonly BindableProperty ButtonImg1ImageSourceProperty = BindableProperty.Create(nameof(ButtonImg1ImageSource), typeof(ImageSource), typeof(NavigationButton), default, BindingMode.TwoWay, propertyChanged: OnButtonImg1ImageSourcePropertyChanged);
        public static readonly BindableProperty UnderlineBackgroundColorProperty = BindableProperty.Create(nameof(UnderlineBackgroundColor), typeof(Color), typeof(NavigationButton), default, BindingMode.TwoWay, propertyChanged: OnUnderlineBackgroundColorPropertyChanged);

        private Button _ButtonImg1;
        public Button ButtonImg1
        {
            get => _ButtonImg1;
            set
            {
                // Assigning the same control again raises no PropertyChanged.
                if (Equals(_ButtonImg1, value))
                    return;

                _ButtonImg1 = value;
                OnPropertyChanged(nameof(ButtonImg1));
            }
        }

        /// <summary>
        /// Runs only when the stored value changes. A button assigned later does not receive the
        /// current command until it changes again.
        /// </summary>
        private static void OnButtonImg1CommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavigationButton)bindable;
            control.ButtonImg1.Command = (Command)newValue;
        }

        public Command ButtonImg1Command
        {
            get => (Command)GetValue(ButtonImg1CommandProperty);
            set
            {
                // Returns early when the value is equal, so neither SetValue nor the change
                // handler runs.
                if (Equals(ButtonImg1Command, value))
                    return;
                SetValue(ButtonImg1CommandProperty, value);
                OnPropertyChanged(nameof(ButtonImg1Command));
            }
        }

        /// <summary>
        /// Copies the new image source onto the inner button, replacing whatever it had.
        /// </summary>
        private static void OnButtonImg1ImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavigationButton)bindable;
            control.ButtonImg1.ImageSource = (ImageSource)newValue;
        }

        public ImageSource ButtonImg1ImageSource
        {
            get => (ImageSource)GetValue(ButtonImg1ImageSourceProperty);
            set
            {
                if (Equals(ButtonImg1ImageSource, value))
                    return;
                SetValue(ButtonImg1ImageSourceProperty, value);
                OnPropertyChanged(nameof(ButtonImg1ImageSource));
            }
        }

        private ContentView _Underline;
        public ContentView Underline
        {
            get => _Underline;
            set
            {
                if (Equals(_Underline, value))
                    return;

                _Underline = value;
                OnPropertyChanged(nameof(Underline));
            }
        }

        private static void OnUnderlineBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (NavigationButton)bindable;
            // The underline shows the bound colour directly; the strip has no colour of its own.
            control.Underline.BackgroundColor = (Color)newValue;
        }

        public Color UnderlineBackgroundColor
        {
            get => (Color)GetValue(UnderlineBackgroundColorProperty);
            set
            {
                if (Equals(UnderlineBackgroundColor, value))
                    return;
                SetValue(UnderlineBackgroundColorProperty, value);
                OnPropertyChanged(nameof(UnderlineBackgroundColor));
            }
        }

        private Label _Number;
        public Label Number
        {
            get => _Number;
            set
            {
                if (Equals(_Number, value))
                    return;

                _Number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        public NavigationButton()
        {
            // FillAndExpand lets the button take the full height of the grid cell.
            ButtonImg1 = new Button
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // The underline is a fixed 4 units tall; only its background colour changes through
            // UnderlineBackgroundColor.
            Underline = new ContentView { HeightRequest = 4 };

            // InputTransparent lets taps on the text reach the button underneath.
            Number = new Label
            {
                TextColor = Helpers.Colors.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                InputTransparent = true
            };

            // One star row and one star column, so the button and the label overlap in cell 0,0.
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
					new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
				},
                ColumnDefinitions =
                {
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            grid.Add(ButtonImg1, 0, 0);
            // Added after the button, so the label is drawn on top of it.
            grid.Add(Number, 0, 0);

            // Zero spacing keeps the underline directly under the button.
            var sl = new StackLayout
            {
                Spacing = 0,
                Children =
                {
					grid,
					Underline
				}
            };

            HorizontalOptions = LayoutOptions.FillAndExpand;
            Content = sl;
        }
    }    
}
