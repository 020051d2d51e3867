/*
 * Builds a bordered photo tile whose image and edit marker bind to the BindingContext's Icon and
 * IsEditVisible properties. The image fills a clipped absolute layout inside a thin
 * divider-coloured frame and white padding. A small white square holding an edit icon sits over
 * the tile's top-right corner in the same grid cell. The images and the marker are
 * input-transparent, so taps pass through them.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views
{
    public class DynamicTakePhotoView : ContentView
    {

        public DynamicTakePhotoView()
        {

            var btnImageAddCropped = new Image
            {
                InputTransparent = true,
                Aspect = Aspect.AspectFill
            };

            btnImageAddCropped.SetBinding(Image.SourceProperty, "Icon");

            // Proportional bounds (0, 0, 1, 1) with all flags proportional make the image cover
            // the whole layout. With AspectFill and IsClippedToBounds, any overflow is cut off
            // rather than drawn outside the tile.
            AbsoluteLayout.SetLayoutBounds(btnImageAddCropped, new Rect(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(btnImageAddCropped, AbsoluteLayoutFlags.All);
            var absoluteLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                IsClippedToBounds = true,
                Children =
                {
                   btnImageAddCropped
                }
            };

            var image2 = new Image
            {
                Margin = new Thickness(3, 3, 3, 3),
                WidthRequest = 12,
                HeightRequest = 12,
                Aspect = Aspect.AspectFit,
                Source = "document_edit",
                InputTransparent = true,
            };

            // Anchored at End and Start, it sits at the top-right of the cell that it shares with
            // the framed image.
            var image3 = new ContentView
            {
                Margin = new Thickness(1, 1, 1, 1),
                BackgroundColor = Helpers.Colors.White,
                WidthRequest = 19,
                HeightRequest = 19,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions =  LayoutOptions.Start,
                InputTransparent = true,
                Content = image2
            };

            // When IsEditVisible is false, the whole marker, box and icon together, is hidden.
            image3.SetBinding(ContentView.IsVisibleProperty, "IsEditVisible");

            // A single star row holds both children in the same cell. image3 is added last, so it
            // draws on top of the framed image.
            this.Content = new Grid
            {
                Margin = new Thickness(5),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                },
                Children =
                {
                    new ContentView
                    {
                        // Padding of 1 over the divider background shows as a one-unit border
                        // around the white inner view.
                        Padding = 1,
                        BackgroundColor = Helpers.Colors.Divider,
                        Content = new ContentView
                        {
                            BackgroundColor = Helpers.Colors.White,
                            Padding = 3,
                            Content = absoluteLayout
                        }
                    },
                     image3

                }
            };
        }
    }
}
