/*
 * Draws a select-style field: a 40-high white row with text on the left and a dropdown arrow image
 * at the right edge. The text binds to WhatIsItAboutExactlyText from whatever BindingContext the
 * field inherits, and the view itself attaches no tap handling.
 */
namespace GalroVex.Mobile.App.Views.CustomViews
{
    public class WhatIsItAboutPicker : ContentView
    {
        public WhatIsItAboutPicker()
        {
            var textLabel = new Label
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
            };

            // The binding has no source of its own, so it stays empty until a parent provides a
            // context with that property.
            textLabel.SetBinding(Label.TextProperty, "WhatIsItAboutExactlyText");

            Content = new StackLayout
            {
                BackgroundColor = Helpers.Colors.White,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new Grid
                    {
                        // Both children go into the same single cell. The label fills it, and the
                        // arrow sits over its right end with HorizontalOptions End.
                        RowDefinitions = new RowDefinitionCollection
                            {
                                new RowDefinition{ Height = new GridLength(40) }
                            },
                        Padding = new Thickness(1, 1, 1, 1),
                        Children =
                        {
                            textLabel,

                            new Image
                            {
                                Source = "form_input_select_down",
                                WidthRequest = 20,
                                HeightRequest = 20,
                                Margin = new Thickness(10, 0, 5, 0),
                                HorizontalOptions = LayoutOptions.End,
                                InputTransparent = true
                            }
                        }
                    }
                }
            };
        }
    }
}
