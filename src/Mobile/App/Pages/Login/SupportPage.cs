/*
 * Shows a searchable list of entries under a "Login als..." heading, driven by the binding
 * context. The search entry's text and focus are bound to SearchPhrase and SearchFocused. Pressing
 * return runs SupportPageModel.SearchCommand, and a clear icon overlaid on the entry empties and
 * refocuses it. Results come from ListItems and render with SupportCellView, while a toolbar item
 * runs TogglePowerCommand.
 */
using System;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.PageModels.Login;
using GalroVex.Mobile.App.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.Views.Cells;

namespace GalroVex.Mobile.App.Pages.Login
{
    public class SupportPage : TemplatedBasePage
    {
        /// <summary>
        /// The entry is kept as a field because the completion handler, the clear icon and
        /// OnAppearing all act on it after construction.
        /// </summary>
        private readonly SearchEntry _search;

        public SupportPage()
        {
            BackgroundColor = Colors.BackgroundDark;

            var powerToolbarItem = new ToolbarItem
                                {
                                    IconImageSource = "header_logout",
                                    Order = ToolbarItemOrder.Primary,
                                    Priority = 1
                                };
            powerToolbarItem.SetBinding(MenuItem.CommandProperty, "TogglePowerCommand");
            ToolbarItems.Add(powerToolbarItem);

            _search = new SearchEntry { BackgroundColor = Colors.White };
            // Entry.Text binds two-way by default, so typing updates SearchPhrase. Clearing the
            // text in code also pushes the empty string back to the model.
            _search.SetBinding(Entry.TextProperty, "SearchPhrase");
            _search.SetBinding(IsFocusedProperty, "SearchFocused");
            _search.Completed += _search_Completed;

            // The grid has one 30-unit row, a star column and a fixed 22-unit column.
            var loadSearchSection = new Grid
                                    {
                                       BackgroundColor = Colors.Primary,
                                       RowDefinitions = { new RowDefinition { Height = new GridLength(30) } },
                                       ColumnDefinitions =
                                       {
                                           new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                           new ColumnDefinition { Width = new GridLength(22) }
                                       },
                                       Padding = new Thickness(10,0,10,10)
                                    };

            // The arguments are left, right, top and bottom, with exclusive right and bottom, so
            // the entry spans columns 0 and 1 of row 0.
            loadSearchSection.Add(_search, 0, 2, 0, 1);

            var imgDel = new Image
            {
                Source = "header_formdelete",
                WidthRequest = 11,
                HeightRequest = 11,
                VerticalOptions=LayoutOptions.Center,
                HorizontalOptions=LayoutOptions.Start,
                Aspect = Aspect.Fill
            };

            var clearTap = new TapGestureRecognizer();
            clearTap.Tapped += Pin1Tap_Tapped;
            imgDel.GestureRecognizers.Add(clearTap);

            // The icon occupies only column 1, so it is drawn over the right end of the entry,
            // which also spans that column.
            loadSearchSection.Add(imgDel, 1, 2, 0, 1);
            
            var titleLabel = new Label() { Text = "Login als...", FontAttributes = FontAttributes.Bold, TextColor = Colors.TextLoadsTitle , Margin = new Thickness(10, 10, 10, 5)};
            // The model decides whether the heading shows, through IsVisibleTitleLabel.
            titleLabel.SetBinding(IsVisibleProperty, "IsVisibleTitleLabel");

            var supportItemList = new CollectionView { ItemTemplate = new DataTemplate(typeof(SupportCellView)), VerticalScrollBarVisibility = ScrollBarVisibility.Always, BackgroundColor = Colors.BackgroundDark };
            supportItemList.SetBinding(ItemsView.ItemsSourceProperty, "ListItems");

            var content =  new StackLayout()
                {
                    BackgroundColor = Colors.BackgroundDark,
                    Children =
                    {
                        loadSearchSection,
                        new BoxView() { HeightRequest = 4, BackgroundColor = Color.FromArgb("#4699CE") },
                        titleLabel,
                        supportItemList,
                    },
                    Spacing = 0
                };

            Content = content;
        }

        /// <summary>
        /// The command runs only when the binding context is a SupportPageModel; with any other
        /// context, or none, the null-conditional call does nothing.
        /// </summary>
        void _search_Completed(object sender, EventArgs e)
        {
            (BindingContext as SupportPageModel)?.SearchCommand.Execute(null);
        }

        /// <summary>
        /// Clearing the entry and then focusing it lets the user type a new phrase immediately.
        /// </summary>
        void Pin1Tap_Tapped(object sender, EventArgs e)
        {
            _search.Text = string.Empty;
            _search.Focus();
        }

        /// <summary>
        /// Focusing before base.OnAppearing places the cursor in the search field each time the
        /// page appears.
        /// </summary>
        protected override void OnAppearing()
        {
            _search.Focus();
            base.OnAppearing();
        }
    }
}
