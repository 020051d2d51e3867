/*
 * Draws a small square box holding a check image beside a bold label, on a dark horizontal strip.
 * The box, label and image are created once in the constructor and exposed through properties that
 * raise change notifications only when a different value is assigned. Content keeps the instances
 * present at construction, so the shown box changes by editing those objects, not by assigning new
 * ones.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.CustomViews;

public class CheckBoxView : ContentView
{
    StackLayout checkBox;

    public StackLayout CheckBox
    {
        get { return checkBox; }
        set
        {
            // When object.Equals finds the values equal the setter returns early, so reassigning
            // the same value raises no notification.
            if (object.Equals(checkBox, value))
                return;

            checkBox = value;

            OnPropertyChanged(nameof(CheckBox));
        }
    }

    Label checkBoxLabel;

    public Label CheckBoxLabel
    {
        get { return checkBoxLabel; }
        set
        {
            if (object.Equals(checkBoxLabel, value))
                return;

            checkBoxLabel = value;

            OnPropertyChanged(nameof(CheckBoxLabel));
        }
    }

    Image checkBoxImage;

    public Image CheckBoxImage
    {
        get { return checkBoxImage; }
        set
        {
            if (object.Equals(checkBoxImage, value))
                return;

            checkBoxImage = value;

            OnPropertyChanged(nameof(CheckBoxImage));
        }
    }

    public CheckBoxView()
    {
        // The image is input transparent, so taps pass through it to the layouts beneath.
        CheckBoxImage = new Image
        {
            Source = "navi_check",
            HeightRequest = 16,
            WidthRequest = 16,
            InputTransparent = true,
        };

        // This outer layout has the Divider colour and 1 unit of padding, and the white inner
        // layout fills the rest, so the Divider colour shows only as a 1-unit border around the 18
        // by 18 box.
        CheckBox = new StackLayout
        {
            BackgroundColor = Colors.Divider,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            Padding = 1,
            Margin = new Thickness(10, 0, 0, 0),
            WidthRequest = 18,
            HeightRequest = 18,
            Children = {
                            new StackLayout{
                                BackgroundColor = Colors.White,
                                Padding = 1,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children = {
                                    CheckBoxImage
                                }
                            }
                        }
        };

        CheckBoxLabel = new Label
        {
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 14
        };

        Content = new StackLayout
        {
            BackgroundColor = Colors.BackgroundDark,
            Orientation = StackOrientation.Horizontal,
            Spacing = 10,
            Children = { CheckBox, CheckBoxLabel }
        };
    }
}
