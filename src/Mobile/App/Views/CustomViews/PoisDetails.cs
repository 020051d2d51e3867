/*
 * Builds a bottom-anchored details panel for a points-of-interest map, with the page's view model
 * as its BindingContext. A drag handle at the top sends a swipe-down to the view model's
 * PoisSwipeDownCommand. Below it, a carousel shows one card per item with name, address, address
 * details and an action button, and an indicator view marks the current card. Each card's labels
 * bind to the carousel item, but the button's tap recognizer is given the page view model, so
 * every card's button invokes PoisButtonCommand.
 */
using Microsoft.Maui.Controls.Shapes;

namespace GalroVex.Mobile.App.Views.CustomViews
{
    public class PoisDetails : ContentView
    {
        CarouselView carouselViewPoisDetails;
        /// <summary>
        /// Exposes the carousel built in the constructor. The setter raises PropertyChanged only
        /// when a different instance is assigned, so setting the same carousel again does nothing.
        /// </summary>
        public CarouselView CarouselViewPoisDetails
        {
            get { return carouselViewPoisDetails; }
            set
            {
                if (Equals(carouselViewPoisDetails, value))
                {
                    return;
                }
                carouselViewPoisDetails = value;
                OnPropertyChanged();
            }
        }

        public PoisDetails(ViewModels.Pois.PoisMapViewModel viewModel)
        {
            // Set before any binding below, so the swipe command and the indicator visibility
            // resolve against this view model once their views join the tree.
            BindingContext = viewModel;

            var swipeDownGR = new SwipeGestureRecognizer()
            {
                Direction = SwipeDirection.Down,
            };

            // Only swipes that start on the handle area are caught, because the recognizer is
            // added to stackHandle alone and not to the whole panel.
            swipeDownGR.SetBinding(SwipeGestureRecognizer.CommandProperty, "PoisSwipeDownCommand");

            var divider = new BoxView
            {
                HeightRequest = 4,
                BackgroundColor = Helpers.Colors.Divider,
            };

            // The horizontal padding of 50 on each side and the vertical padding of 20/30 make a
            // touch target much larger than the 35×5 pill, which gives the swipe room to start.
            var stackHandle = new VerticalStackLayout
            {
                Children =
                {
                    new Border
                    {
                        BackgroundColor = Helpers.Colors.BackgroundDark,
                        VerticalOptions = LayoutOptions.Center,
                        WidthRequest = 35,
                        HeightRequest = 5,
                        Content = new Label
                        {
                            FontSize = DeviceInfo.Platform == DevicePlatform.iOS ? 6 : 4,
                            Text = "    ",
                        },
                        Padding = 0,
                        StrokeShape = new RoundRectangle
                        {
                            CornerRadius = new CornerRadius(5),
                        }
                    },
                },
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(50, 20, 50, 30),
            };

            stackHandle.GestureRecognizers.Add(swipeDownGR);

            var indicatorView = new IndicatorView
            {
                IndicatorsShape = IndicatorShape.Circle,
                IndicatorColor = Helpers.Colors.PoisPinCodeOff,
                SelectedIndicatorColor = Helpers.Colors.PoisPinCodeOn,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0,0,0,15),
                IndicatorSize = 18,
            };

            // The dots are shown or hidden by the view model's IsVisibleIndicatorViewPoisDetails
            // and not by the carousel itself.
            indicatorView.SetBinding(IsVisibleProperty, "IsVisibleIndicatorViewPoisDetails");

            var carouselView = new CarouselView
            {
                HeightRequest = 160,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            };

            // Linking the indicator makes its dot count and selected dot follow the carousel's
            // items and position, using the PoisPinCodeOn/Off colours.
            carouselView.IndicatorView = indicatorView;
            // Assigned through the property so that a PropertyChanged notification goes out for
            // CarouselViewPoisDetails.
            CarouselViewPoisDetails = carouselView;

            CarouselViewPoisDetails.ItemTemplate = new DataTemplate(() => {
                // The first three rows size to their labels. Row 3 is a fixed 10-unit gap. Row 4
                // is 42 high, which fits the button's 40-unit row plus its margin of 1 on top and
                // bottom.
                var grid = new Microsoft.Maui.Controls.Grid()
                {
                    Padding = new Thickness(10, 0, 10, 10),
                    RowDefinitions =
                    {
                        new RowDefinition{ Height = GridLength.Auto},
                        new RowDefinition{ Height = GridLength.Auto},
                        new RowDefinition{ Height = GridLength.Auto},
                        new RowDefinition{ Height = 10},
                        new RowDefinition{ Height = 42},
                    }
                };

                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                };

                // Name, Address and AddressDetails resolve against each carousel item, which
                // becomes the template's BindingContext, and not against the view model.
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var addressLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                };

                addressLabel.SetBinding(Label.TextProperty, "Address");

                var addressDetailsLabel = new Label
                {
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                };

                addressDetailsLabel.SetBinding(Label.TextProperty, "AddressDetails");

                var button = new PoisDetailsButton();

                // The title text comes from the item's ButtonTitle, so the caption can differ per
                // card.
                button.Title.SetBinding(Label.TextProperty, "ButtonTitle");
                button.TapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "PoisButtonCommand");
                // Overriding only the recognizer's context makes the command come from the page
                // view model, while the title label keeps the item context. The command gets no
                // parameter binding, so it is not told which item was tapped.
                button.TapGestureRecognizer.BindingContext = viewModel;

                grid.Add(nameLabel, 0, 0);
                grid.Add(addressLabel, 0, 1);
                grid.Add(addressDetailsLabel, 0, 2);
                grid.Add(button, 0, 4);

                return grid;
            });

            // With VerticalOptions End the stack settles at the bottom of its container. The
            // children stack top to bottom: divider, handle, carousel, dots.
            Content = new VerticalStackLayout
            {
                BackgroundColor = Helpers.Colors.White,
                VerticalOptions = LayoutOptions.End,
                Children =
                {
                    divider,
                    stackHandle,
                    carouselView,
                    indicatorView,
                },
            };
        }
    }

    /// <summary>
    /// A 40-high coloured bar with a marker icon and a bold white caption. It exposes Title and
    /// TapGestureRecognizer so a template can bind the text and the command from outside.
    /// </summary>
    public class PoisDetailsButton : ContentView
    {
        Label title;
        public Label Title
        {
            get { return title; }
            set
            {
                if (Equals(title, value))
                {
                    return;
                }
                title = value;
                OnPropertyChanged();
            }
        }

        TapGestureRecognizer tapGestureRecognizer;
        public TapGestureRecognizer TapGestureRecognizer
        {
            get { return tapGestureRecognizer; }
            set
            {
                if (Equals(tapGestureRecognizer, value))
                {
                    return;
                }
                tapGestureRecognizer = value;
                OnPropertyChanged();
            }
        }

        public PoisDetailsButton()
        {
            // The grid has one row and one column, so both children sit in the same cell. The
            // tappable stack lies underneath, and the icon-and-caption stack is drawn on top.
            Content = new Grid()
            {
                BackgroundColor = Helpers.Colors.Primary,
                Margin = 1,
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = new GridLength(40)
                    }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(1, GridUnitType.Star)
                    }
                },
                Children =
                {
                    new VerticalStackLayout
                    {
                        Children =
                        {
                            new Controls.LkwButton()
                        },
                        GestureRecognizers =
                        {
                            (TapGestureRecognizer = new TapGestureRecognizer()),
                        }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.Center,
                        Spacing = 5,
                        Children =
                        {
                            new Image
                            {
                                HeightRequest = 24,
                                WidthRequest = 24,
                                Aspect = Aspect.AspectFit,
                                HorizontalOptions = LayoutOptions.Center,
                                Source = "poi_marker",
                                InputTransparent = true,
                            },

                            (Title = new Label
                            {
                                FontAttributes = FontAttributes.Bold,
                                TextColor = Helpers.Colors.White,
                                LineBreakMode = LineBreakMode.HeadTruncation,
                                HorizontalOptions = LayoutOptions.Center,
                                VerticalOptions = LayoutOptions.Center,
                                InputTransparent = true
                            }),
                        },
                        InputTransparent = true,
                    },
                }
            };
        }
    }
}
