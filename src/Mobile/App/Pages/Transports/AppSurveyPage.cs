/*
 * Builds a popup in code: a narrow tap target on the left that runs the close command, and a
 * rounded panel that shows the survey URL in a web view above a tappable reject label.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Transports;
using Microsoft.Maui.Controls.Shapes;

namespace GalroVex.Mobile.App.Pages.Transports;

public class AppSurveyPage : TemplatedPopupBasePage
{
    public AppSurveyPage()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        Content = new Grid
        {
            ColumnDefinitions =
            new ColumnDefinitionCollection
            {
                new ColumnDefinition(new GridLength(35)),
                new ColumnDefinition(GridLength.Star)
            },
            Children =
            {
                InGrid(new Grid
                {
                    GestureRecognizers =
                    {
                        Bound(new TapGestureRecognizer(),
                            TapGestureRecognizer.CommandProperty,
                            nameof(AppSurveyPageModel.CloseAppSurveyCommand)),
                    },

                    Children =
                    {
                        InGrid(new Image
                        {
                            HeightRequest = 141,
                            Source = ImageSource.FromFile("feedback_background"),
                            WidthRequest = 35,
                        }, row: 0, rowSpan: 2),

                        InGrid(new Image
                        {
                            HeightRequest = 75,
                            Source = ImageSource.FromFile("feedback_label"),
                            VerticalOptions = LayoutOptions.End,
                            WidthRequest = 20,
                        }, row: 0),

                        InGrid(new Image
                        {
                            HeightRequest = 20,
                            Rotation = 180,
                            Source = ImageSource.FromFile("feedback_arrow_left"),
                            VerticalOptions = LayoutOptions.Start,
                            WidthRequest = 20,
                        }, row: 1)
                    },

                    HorizontalOptions = LayoutOptions.Start,

                    RowDefinitions =
                    {
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto)
                    },

                    RowSpacing = 5,

                    VerticalOptions = LayoutOptions.Center,
                }, column: 0),

                InGrid(new Grid
                {
                    Padding = new Thickness(0, 200),

                    Children =
                    {
                        new Border
                        {
                            BackgroundColor = Helpers.Colors.ButtonBarBackgroundColor,

                            StrokeShape = new RoundRectangle
                            {
                                CornerRadius = 15
                            },

                            Content = new Grid
                            {
                                Children =
                                {
                                    Bound(InGrid(new Microsoft.Maui.Controls.WebView
                                    {
                                        HeightRequest = 300,
                                    }, row: 0),
                                        Microsoft.Maui.Controls.WebView.SourceProperty,
                                        nameof(AppSurveyPageModel.AppSurveyUrl)),

                                    InGrid(new Label
                                    {
                                        FontAttributes = FontAttributes.Bold,
                                        FontSize = 14,
                                        HorizontalOptions = LayoutOptions.Center,
                                        Text = "do not show this survey again",
                                        TextColor = Helpers.Colors.GpsTrackingOff,
                                        GestureRecognizers =
                                        {
                                            Bound(new TapGestureRecognizer(),
                                                TapGestureRecognizer.CommandProperty,
                                                nameof(AppSurveyPageModel.RejectAppSurveyCommand))
                                        },
                                        Margin = new Thickness(0, 0, 0, 15)
                                    }, row: 1)
                                },

                                RowDefinitions =
                                {
                                    new RowDefinition(GridLength.Auto),
                                    new RowDefinition(GridLength.Auto)
                                },

                                RowSpacing = 10
                            }
                        }
                    },

                    RowDefinitions =
                    {
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto)
                    },
                }, column: 1),
            }
        };
    }

    /// <summary>
    /// The binding has only a path, so it resolves against whatever BindingContext the view
    /// inherits.
    /// </summary>
    private static T Bound<T>(T target, BindableProperty property, string path) where T : BindableObject
    {
        target.SetBinding(property, new Binding(path));
        return target;
    }

    /// <summary>
    /// Only the positions that are passed get set; any others keep the Grid defaults of row 0,
    /// column 0 and span 1.
    /// </summary>
    private static T InGrid<T>(T view, int? row = null, int? column = null, int? rowSpan = null) where T : BindableObject
    {
        if (row.HasValue)
            Grid.SetRow(view, row.Value);
        if (column.HasValue)
            Grid.SetColumn(view, column.Value);
        if (rowSpan.HasValue)
            Grid.SetRowSpan(view, rowSpan.Value);
        return view;
    }
}
