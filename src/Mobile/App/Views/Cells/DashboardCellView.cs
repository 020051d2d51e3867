/*
 * Lays out one dashboard tile for a flow list: an icon in a colored box, a title, and a to-do
 * badge made of an image with a count label on top. All of these are stacked in the same single
 * grid cell, so later additions draw over earlier ones. Whenever the binding context changes, the
 * title is resized from the screen width. The badge label is then handed to a
 * DashboardCellViewModel so the view model can change the label directly.
 */
using DLToolkit.Maui.Controls.FlowListView.FlowCells;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class DashboardCellView : FlowViewCell
    {
        readonly Label _title;

        public Label BadgeLabel;

        public DashboardCellView()
        {
            var icon = new Image
            {
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0,0,0,50),
            };

            icon.SetBinding(Image.SourceProperty, "Icon");
            
            var box = new StackLayout
            {
                Children = { icon },
            };

            // Tile color and margin come from the bound item, so each tile can differ without
            // needing a separate cell type.
            box.SetBinding(VisualElement.BackgroundColorProperty, "DashboardCellColor");
            box.SetBinding(View.MarginProperty, "Margin");

            _title = new Label 
            {
                TextColor = Colors.White,
                Margin = new Thickness(22,0),
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            // Binds FormattedText rather than Text, so Title on the context must supply a
            // formatted string.
            _title.SetBinding(Label.FormattedTextProperty, "Title");

            var grid = new Grid
            {
                RowDefinitions = 
                {
                    new RowDefinition 
                    {
                        Height = new GridLength (1, GridUnitType.Star)
                    }
                },
                ColumnDefinitions = 
                {
                    new ColumnDefinition 
                    {
                        Width = new GridLength (1, GridUnitType.Star) 
                    }
                }
            };

            grid.Add(box, 0, 0);
            // Added after the box in the same cell, so the title draws over the icon area.
            grid.Add(_title, 0, 0);

            var imgBadge = new Image
            { 
                HeightRequest = 34, WidthRequest = 34, Margin = 20, VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End,
            };

            imgBadge.SetBinding(VisualElement.IsVisibleProperty, "ShowTodoBadge");
            imgBadge.SetBinding(Image.SourceProperty, "SecondaryIcon");
            
            BadgeLabel = new Label 
            {   
                HeightRequest = 34, WidthRequest = 34, Margin = 20, VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End, FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Colors.White
            };

            BadgeLabel.SetBinding(Label.TextProperty, "TodoItemsNumber");
            BadgeLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowTodoBadge");
            
            // Image and label share size, margin and alignment, and both follow ShowTodoBadge, so
            // the count sits centered on the badge image in the top-right corner.
            grid.Add(imgBadge, 0, 0);
            grid.Add(BadgeLabel, 0, 0);

            Content = grid;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The title width is half the screen width, and the title is shifted down by a third
            // of it; with a 360-wide screen this gives a width of 180 and an offset of 120.
            _title.WidthRequest = App.ScreenSize.Width / 2;
            _title.TranslationY = App.ScreenSize.Width / 3;
            
            // Any other context makes the cast yield null, and then the badge handover and the
            // line-break change are both skipped.
            var model = BindingContext as ViewModels.Cells.DashboardCellViewModel;

            if (model != null)
            {
                model.BadgeLabel = BadgeLabel;

                // For this tile the title wraps onto further lines instead of being cut off with a
                // trailing ellipsis.
                if (model.IsTruckerBonusShop)
                {
                    _title.LineBreakMode = LineBreakMode.WordWrap;
                }               
            }
        }
    }
}
