/*
 * Builds the crop screen in code: an image whose scale, rotation, translation, anchor and size all
 * come from the binding context, wrapped in a gesture-aware view that forwards pan, pinch and
 * rotate gestures to bound commands. The view model is thus expected to turn gestures into new
 * transform values, which flow back through the bindings to move the picture. Orange bars mark the
 * edges of the padded image area, and the toolbar items bind to ShowHelpCommand and ApplyCommand.
 */
using GalroVex.Mobile.App.Helpers;
using ContentView = MR.Gestures.ContentView;
using Image = Microsoft.Maui.Controls.Image;

namespace GalroVex.Mobile.App.Pages.Loads;

public class CropPage : TemplatedBasePage
{
	public CropPage()
	{
        this.BackgroundColor = Color.FromArgb("#80000000");

        var helpToolbarItem = new ToolbarItem
        {
            IconImageSource = "tab_info_active",
            Order = ToolbarItemOrder.Primary
        };
        helpToolbarItem.SetBinding(MenuItem.CommandProperty, "ShowHelpCommand");
        ToolbarItems.Add(helpToolbarItem);

        var okToolbarItem = new ToolbarItem
        {
            IconImageSource = "status_ok",
            Order = ToolbarItemOrder.Primary
        };
        okToolbarItem.SetBinding(MenuItem.CommandProperty, "ApplyCommand");
        ToolbarItems.Add(okToolbarItem);


        // Padding is left, top, right, bottom, so the image area and its edge bars sit 10 units in
        // from the sides and 14 from the top.
        var gridImage = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            Padding = new Thickness(10, 14, 10, 10),
            RowDefinitions =
            {
                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
            }
        };

        var image = new Image();
        image.SetBinding(Image.SourceProperty, "ImageSource");
        image.SetBinding(VisualElement.ScaleProperty, "Scale");
        image.SetBinding(VisualElement.RotationProperty, "Rotation");
        image.SetBinding(VisualElement.TranslationXProperty, "TranslationX");
        image.SetBinding(VisualElement.TranslationYProperty, "TranslationY");
        // AnchorX and AnchorY set the pivot for Scale and Rotation as fractions of the image's
        // size, where 0.5 is the centre.
        image.SetBinding(VisualElement.AnchorXProperty, "AnchorX");
        image.SetBinding(VisualElement.AnchorYProperty, "AnchorY");
        image.SetBinding(VisualElement.WidthProperty, "ViewWidth");
        image.SetBinding(VisualElement.HeightProperty, "ViewHeight");

        var contentView = new ContentView
        {
            BackgroundColor = Colors.White,
            Content = image
        };
        // The gesture view, not the image, receives the touches, so it has to stay the image's
        // parent for these bound commands to fire.
        contentView.SetBinding(ContentView.PanningCommandProperty, "PanningCommand");
        contentView.SetBinding(ContentView.RotatingCommandProperty, "RotatingCommand");
        contentView.SetBinding(ContentView.PinchingCommandProperty, "PinchingCommand");
        contentView.SetBinding(VisualElement.WidthProperty, "ViewWidth");
        contentView.SetBinding(VisualElement.HeightProperty, "ViewHeight");
        contentView.SetBinding(VisualElement.IsVisibleProperty, "ImageIsVisible");
        gridImage.Add(contentView, 0, 0);


        var activeTopHorizontal = new BoxView
        {
            HeightRequest = 4,
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.Orange,
        };
        var activeTopBeaveled = new BoxView
        {
            WidthRequest = 4,
            HorizontalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.Orange,
        };
        var activeBottomBeaveled = new BoxView
        {
            WidthRequest = 4,
            HorizontalOptions = LayoutOptions.End,
            BackgroundColor = Colors.Orange,
        };
        var activeBottomHorizontal = new BoxView
        {
            HeightRequest = 4,
            VerticalOptions = LayoutOptions.End,
            BackgroundColor = Colors.Orange,
        };

        // Children added later to the same cell draw on top, so these four bars overlay the image:
        // one along the top, one down the left, one down the right and one along the bottom.
        gridImage.Add(activeTopHorizontal, 0, 0);
        gridImage.Add(activeTopBeaveled, 0, 0);
        gridImage.Add(activeBottomBeaveled, 0, 0);
        gridImage.Add(activeBottomHorizontal, 0, 0);



        var inactiveBottomHorizontal = new BoxView
        {
            HeightRequest = 4,
            BackgroundColor = Color.FromArgb("#4699CE"),
        };

        var grid = new Grid
        {
            ColumnSpacing = 0,
            RowSpacing = 0,
            RowDefinitions = { new RowDefinition { Height = new GridLength(1, GridUnitType.Star) } },
            ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }
        };

        grid.Add(gridImage, 0, 0);

        // InputTransparent lets touches pass through this overlay, which is drawn above gridImage,
        // down to the gesture view.
        var frame = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                inactiveBottomHorizontal
            },
            InputTransparent = true

        };
        grid.Add(frame, 0, 0);

        this.Content = grid;
    }
}
