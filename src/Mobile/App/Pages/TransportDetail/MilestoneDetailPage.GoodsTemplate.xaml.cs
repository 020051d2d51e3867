/*
 * Builds in code the view for one goods item on the milestone detail page: an Expander whose
 * header shows the goods type with an arrow that flips when expanded, and whose body lists the
 * description, signo, quantity, weight, waste code and dangerous-good fields. LoadDataTemplate
 * first resolves the element named "this" and three converters through the parentValues given at
 * construction. It then assembles the tree. Item values bind to the inherited binding context
 * using GoodsDto member names, while each bold caption binds to a "BindingContext.…Title" path on
 * that named element. InCell and Bound return the view they receive, so they can be nested inside
 * collection initializers.
 */
using CommunityToolkit.Maui.Views;
using GalroVex.Mobile.App.Controls;
using GalroVex.Mobile.App.Converters;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.TransportDetail;
using GalroVex.Shared.Models.CustomerOrder;
using GalroVex.Shared.Models.LasiAdmin;
using Microsoft.Maui.Controls.Internals;
using System.Reactive.Linq;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class MilestoneDetailPage : TemplatedBasePage
{
    private sealed partial class GoodsTemplate
    {
        /// <summary>
        /// The elements whose resources and name scopes the panels search, nearest first.
        /// </summary>
        private readonly object[] parentValues;

        /// <summary>
        /// The array is stored as given, and every later lookup walks it in its order. An empty
        /// array makes FindByName return null and sends FindResource straight to the application
        /// resources.
        /// </summary>
        internal GoodsTemplate(params object[] parentValues)
        {
            this.parentValues = parentValues;
        }

        internal object LoadDataTemplate()
        {
            // If no scope in parentValues holds an element named "this", FindByName returns null
            // here, and the caption bindings below get that null as their source.
            var pageReference = FindByName("this");
            // The casts throw if a resource with this key is found but is not an IValueConverter.
            // A key missing everywhere fails inside FindResource.
            var fallbackConverter = (IValueConverter)FindResource("FallbackIfNullOrWhitespaceConverter");
            var isEqualConverter = (IValueConverter)FindResource("IsEqualConverter");
            var isNotNullConverter = (IValueConverter)FindResource("IsNotNullConverter");

            // Captions come from the named element's BindingContext, so they share one source
            // across all items. The unsourced bindings instead follow each item's own context.
            Binding TitleBinding(string path) => new Binding(path, source: pageReference);

            var expander = new Expander();
            // Each call gives the new expander a fresh name scope of its own, separate from any
            // scope in parentValues.
            NameScope.SetNameScope(expander, new NameScope());
            // Header layout: row 0 is a fixed 1-unit divider and row 1 takes the remaining space
            // of the 60-unit height. Columns are a star column for the goods type and a 55-unit
            // column for the arrow. The divider spans both columns, and its negative margins (-25
            // left, -15 right) stretch it past the grid's 20-unit left margin and its right edge.
            expander.SetValue(Expander.HeaderProperty, new Grid
            {
                Margin = new Thickness(20, 0, 0, 0),
                ColumnDefinitions = new()
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(55) }
                },
                RowDefinitions = new()
                {
                    new RowDefinition { Height = new GridLength(1) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },
                HeightRequest = 60,
                Children =
                {
                    InCell(new BoxView
                    {
                        BackgroundColor = GalroVex.Mobile.App.Helpers.Colors.MenuBackground,
                        Margin = new Thickness(-25, 0, -15, 0),
                        HeightRequest = 1,
                    }, 0, 0, 2),
                    InCell(Bound(new Label
                    {
                        VerticalOptions = LayoutOptions.Center,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 14,
                        Padding = new Thickness(5, 0, 0, 0),
                    }, Label.TextProperty, new Binding(nameof(GoodsDto.GoodsType))), 1, 0),
                    InCell(new Image
                    {
                        Source = ImageSource.FromFile("arrow_down"),
                        Margin = new Thickness(0, 0, 30, 0),
                        VerticalOptions = LayoutOptions.Center,
                        Triggers =
                        {
                            new DataTrigger(typeof(Image))
                            {
                                // The trigger looks up the nearest Expander ancestor, which is the
                                // one created above. While IsExpanded is true the arrow is
                                // rotated. When it turns false, the setter is undone and the
                                // rotation returns to its previous value.
                                Binding = new Binding(nameof(Expander.IsExpanded), source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(Expander))),
                                Value = true,
                                Setters =
                                {
                                    new Setter
                                    {
                                        // The value is written as 180d so that it is a double, the
                                        // type this property holds.
                                        Property = Image.RotationProperty,
                                        Value = 180d
                                    }
                                }
                            }
                        }
                    }, 1, 1),
                }
            });


            // Body layout: two equal columns and eight auto rows. Row 0 is the description across
            // both columns, row 1 the signo, row 2 quantity and weight, and row 3 the waste code.
            // Rows 4–7 form the dangerous-good block: the divider, the title, UN number beside
            // danger class, then packing group. Each element in rows 4–7 is hidden by
            // IsNotNullConverter when DangerousGood is null. The waste code shows only when
            // GoodsType passes IsEqualConverter with "ALTSTOFFE". Quantity and weight use the "{0}
            // {1}" format, so a Value of 12 with a Unit of "kg" reads "12 kg".
            expander.SetValue(Expander.ContentProperty, new Grid
            {
                Padding = new Thickness { Left = 25, Top = 0, Right = 0, Bottom = 5 },
                ColumnDefinitions = new() { new ColumnDefinition { Width = GridLength.Star }, new ColumnDefinition { Width = GridLength.Star } },
                ColumnSpacing = 10,
                RowDefinitions = new() { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) },
                RowSpacing = 10,
                Children =
                {
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        LineBreakMode = LineBreakMode.TailTruncation,
                    }, Label.TextProperty, new Binding(nameof(GoodsDto.GoodsDescription), converter: fallbackConverter)), 0, 0, 2),
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.SignoTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new Binding(nameof(GoodsDto.SignoDescription)))
                            }
                        }
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.IsVisibleSigno))), 1, 0),
                    InCell(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.QuantityTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new MultiBinding
                                {
                                    StringFormat = "{0} {1}",
                                    Bindings = {
                                        new Binding("Quantity.Value"),
                                        new Binding("Quantity.Unit"),
                                    }
                                })
                            }
                        }
                    }, 2, 0),
                    InCell(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.WeightTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new MultiBinding
                                {
                                    StringFormat = "{0} {1}",
                                    Bindings = {
                                        new Binding("Weight.Value"),
                                        new Binding("Weight.Unit"),
                                    }
                                })
                            }
                        }
                    }, 2, 1),
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.WasteCodeTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new Binding(nameof(GoodsDto.WasteCode), converter: fallbackConverter))
                            }
                        }
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.GoodsType), converter: isEqualConverter, converterParameter: "ALTSTOFFE")), 3, 0),
                    InCell(Bound(new BoxView
                    {
                        BackgroundColor = GalroVex.Mobile.App.Helpers.Colors.MenuBackground,
                        Margin = new Thickness(0, 0, 25, 0),
                        HeightRequest = 1,
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.DangerousGood), converter: isNotNullConverter)), 4, 0, 2),
                    InCell(Bound(Bound(new Label
                    {
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 20,
                        LineBreakMode = LineBreakMode.TailTruncation,
                        TextColor = Color.FromRgb(129, 151, 165),
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.DangerousGood), converter: isNotNullConverter)), Label.TextProperty, TitleBinding("BindingContext.DangerousGoodTitle")), 5, 0, 2),
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.UnNumberTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new Binding("DangerousGood.UnNumber", converter: fallbackConverter))
                            }
                        }
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.DangerousGood), converter: isNotNullConverter)), 6, 0),
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.DangerClassTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new Binding("DangerousGood.DangerClass", converter: fallbackConverter))
                            }
                        }
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.DangerousGood), converter: isNotNullConverter)), 6, 1),
                    InCell(Bound(new Label
                    {
                        FontSize = 14,
                        FormattedText = new FormattedString
                        {
                            Spans = {
                                Bound(new Span { FontAttributes = FontAttributes.Bold }, Span.TextProperty, TitleBinding("BindingContext.PackingGroupTitle")),
                                new Span
                                {
                                    Text = Environment.NewLine,
                                },
                                Bound(new Span(), Span.TextProperty, new Binding("DangerousGood.PackingGroup", converter: fallbackConverter))
                            }
                        }
                    }, VisualElement.IsVisibleProperty, new Binding(nameof(GoodsDto.DangerousGood), converter: isNotNullConverter)), 7, 0)
                }
            });

            // The expander is returned with no BindingContext set, so its unsourced bindings
            // resolve against whatever context it receives or inherits once placed.
            return expander;
        }

        /// <summary>
        /// Only entries that are VisualElements are searched, and only their own Resources
        /// dictionaries. Ancestors of those elements are not walked. The first entry holding the
        /// key wins, so earlier entries shadow later ones.
        /// </summary>
        private object FindResource(string key)
        {
            foreach (var parent in parentValues)
            {
                // TryGetValue lets a missing key fall through to the next entry instead of
                // throwing.
                if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                    return value;
            }
            // This is reached only when no entry in parentValues has the key. The dictionary
            // indexer throws KeyNotFoundException if the application resources lack it too.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Any BindableObject in parentValues that has a name scope attached is asked for the name,
        /// in array order. Entries without a scope are skipped, and null is returned when no scope
        /// knows the name.
        /// </summary>
        private object FindByName(string name)
        {
            foreach (var parent in parentValues)
            {
                // The "is object found" pattern only matches a non-null result, so a scope that
                // lacks the name lets the loop continue.
                if (parent is BindableObject bindable && NameScope.GetNameScope(bindable) is INameScope scope && scope.FindByName(name) is object found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// This sets the Grid attached properties and returns the same view, so a control can be
        /// built, bound and placed in one expression. The properties take effect once the view is a
        /// child of a Grid. For example, InCell(view, 0, 0, 2) puts the header divider in row 0,
        /// column 0, spanning both columns.
        /// </summary>
        private static T InCell<T>(T view, int row, int column, int columnSpan = 1) where T : BindableObject
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // The span is always written, so leaving columnSpan out sets it back to 1 rather than
            // keeping an earlier value.
            Grid.SetColumnSpan(view, columnSpan);
            return view;
        }

        /// <summary>
        /// Returning the target allows calls to nest so that one element gets several bindings. The
        /// dangerous-good title label is wrapped twice: once for IsVisible and once for Text.
        /// </summary>
        private static T Bound<T>(T target, BindableProperty property, BindingBase binding) where T : BindableObject
        {
            // A later SetBinding on the same property of the same target replaces this one.
            // Nesting is only useful with different properties.
            target.SetBinding(property, binding);
            return target;
        }
    }
}
