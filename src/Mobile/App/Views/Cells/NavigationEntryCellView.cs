/*
 * Builds a list cell with a leading icon, a bound description and a trailing tappable icon, laid
 * out in a horizontal row inside a 1-unit divider-coloured border on white. All values come from
 * the binding context. PrimaryIcon and PrimaryIconVisible drive the leading icon, and Description
 * and TextColor drive the text. SecondaryIcon, SecondaryIconSize, IsEmpty and RemoveEntryCommand
 * drive the trailing icon.
 */
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class NavigationEntryCellView : ViewCell
    {
        public NavigationEntryCellView()
        {
            // Height and width are both bound to SecondaryIconSize, so the icon stays square at
            // whatever size the binding context supplies.
            var imageSecondary = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            }.Bind(Image.SourceProperty, "SecondaryIcon")
                .Bind(Image.HeightRequestProperty, "SecondaryIconSize")
                .Bind(Image.WidthRequestProperty, "SecondaryIconSize");

            // The fixed 36x36 wrapper gives the tap a larger target than the icon itself. When
            // IsEmpty is true the wrapper becomes input transparent, so taps never reach
            // RemoveEntryCommand.
            var tContentViewSecondary = new ContentView
            {
                VerticalOptions = LayoutOptions.Center, 
                Content = imageSecondary,
                HeightRequest = 36,
                WidthRequest = 36
            }.Bind(Image.InputTransparentProperty, "IsEmpty")
                .AddGestureRecognizer(new TapGestureRecognizer()
                    .Bind(TapGestureRecognizer.CommandProperty, "RemoveEntryCommand"));

            var imageMain = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 24,
                WidthRequest = 24,
                Aspect = Aspect.AspectFill
            }.Bind(Image.SourceProperty, "PrimaryIcon")
                .Bind(Image.IsVisibleProperty, "PrimaryIconVisible");

            // FillAndExpand lets the label take the leftover width, which pushes the trailing icon
            // to the right end of the row.
            var entryLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            }.Bind(Label.TextProperty, "Description")
                .Bind(Label.TextColorProperty, "TextColor");

            var content = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0, 0, 0),
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    imageMain,
                    entryLabel,
                    tContentViewSecondary
                }
            };

            View = new ContentView
            {
                Margin = new Thickness(10, 3),
                BackgroundColor = Colors.Divider,
                Padding = 1,
                Content = new ContentView
                {
                    BackgroundColor = Colors.White,
                    Content = content
                }
            };
        }
    }
}
