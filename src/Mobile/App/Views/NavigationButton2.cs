/*
 * The same tab layout as NavigationButton, a button with an overlaid label and a 4-unit underline,
 * but without bindable properties. The button, label and underline are reached only through plain
 * properties that raise PropertyChanged on replacement. The label wraps words and centres its
 * text, and the control asks for a minimum height of 48 units.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views
{
    public class NavigationButton2 : ContentView
    {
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

        private Button _ButtonImg1;
        public Button ButtonImg1
        {
            get => _ButtonImg1;
            set
            {
                if (Equals(_ButtonImg1, value))
                    return;

                _ButtonImg1 = value;
                OnPropertyChanged(nameof(ButtonImg1));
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

        public NavigationButton2()
        {
            // Unlike NavigationButton, the button sets no layout options, so it uses the defaults.
            ButtonImg1 = new Button();

            Underline = new ContentView { HeightRequest = 4 };

            // WordWrap with centred horizontal and vertical alignment lets a long caption break
            // over lines and stay centred over the button. InputTransparent passes taps through to
            // the button.
            Number = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Helpers.Colors.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                InputTransparent = true
            };

            // One star cell, so the button and the label overlap.
            var grid = new Grid
            {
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
            // Added after the button, so the label is drawn above it.
            grid.Add(Number, 0, 0);

            var sl = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    grid,
                    Underline
                }
            };

            // Sets a 48-unit minimum height request for the whole tab.
            MinimumHeightRequest = 48;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            Content = sl;
        }
    }
}
