/*
 * Builds a list cell with a bound icon, a bold bound title, a red exclamation mark and a
 * navigation arrow. The title label is created in the constructor but is added to the grid only
 * when the binding context arrives. This is because its column depends on whether the view model
 * shows the primary icon.
 */
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class NavigationGpmDocsCellView : ViewCell
    {
        readonly Grid _grid;
        readonly Label _title;

        public NavigationGpmDocsCellView ()
        {
            _grid = new Grid
            {
                BackgroundColor = Colors.White,
                Padding = 10,
                ColumnSpacing = 10
            }.Bind (Grid.MarginProperty, "Margin");

            _grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Star)});
            // The columns are 20 units for the icon, star for the title and exclamation mark, and
            // 10 units for the arrow.
            _grid.ColumnDefinitions.Add (new ColumnDefinition { Width = 20 });
            _grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            _grid.ColumnDefinitions.Add (new ColumnDefinition { Width = 10});

            _grid.Add (
                new Image {
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 20,
                    WidthRequest = 20,
                    Aspect = Aspect.AspectFill,
                }.Bind (Image.SourceProperty, "PrimaryIcon"),0,0);

            _grid.Add (new Image {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                WidthRequest = 20,
                Aspect = Aspect.AspectFill,
                Source = "navi_arrow"
            },2,0);

            _title = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold};
            _title.Bind (Label.TextProperty, "Title");

            // The exclamation mark shares column 1 with the title and is right-aligned. It is
            // input transparent so taps on it pass through, and IsExclamationVisible shows or
            // hides it.
            _grid.Add(new Label {
                VerticalOptions = LayoutOptions.Center, 
                FontAttributes =FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                InputTransparent = true,
                TextColor = Colors.Red,
                Text = "!"
            }.Bind(Label.IsVisibleProperty, "IsExclamationVisible"),1,0);

            View = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = _grid
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A binding context that is null, or is not a NavigationGpmDocsCellViewModel, leaves
            // the title out of the grid.
            var gpmDocsVm = BindingContext as NavigationGpmDocsCellViewModel;
            if (gpmDocsVm != null)
            {
                if (gpmDocsVm.IsPrimaryIconVisible)
                {
                    _grid.Add (_title,1, 0);
                }
                else
                {
                    // Without the icon, the title starts in column 0 and spans both the icon and
                    // title columns, so it takes over the space the icon would have used.
                    _grid.Add (_title, 0, 0);
                    Grid.SetColumnSpan (_title, 2);
                }
            }
        }
    }
}
