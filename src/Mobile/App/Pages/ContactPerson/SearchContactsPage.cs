/*
 * Builds a two-tab search page in code, with every visible value and action bound by property name
 * to the page's binding context, which the constructor never sets. Two list views share one
 * template selector and one tap command name, and separate visibility bindings decide which list
 * shows. Each tab button binds its command, text, color and underline color, so the bound object
 * drives which tab looks active. The stacked contents go into a grid, which passes through
 * GetAppSurvey before it becomes the page content.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Views;
using GalroVex.Mobile.App.Views.CustomViews;
using Microsoft.Maui.Controls;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.ContactPerson
{

    public class SearchContactsPage : TemplatedBasePage
    {
        /// <summary>
        /// Set once in the constructor and placed above both lists, so the no-results messages show
        /// in the lists' place.
        /// </summary>
        readonly AnimationView _animation;
        public SearchContactsPage()
        {
            var topNotification = new TopNotificationView
            {

            };
            // Only visibility is bound, so the notification shows whatever content its own
            // defaults give it.
            topNotification.SetBinding(VisualElement.IsVisibleProperty, "TopNotification");

            var formListView = new FixedListView
            {
                BackgroundColor = Colors.BackgroundDark,
                ItemTemplate = new ListDataTemplateSelector(),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
            };

            // Clearing the selection keeps the row from staying highlighted; the clear raises
            // ItemSelected again with a null item, which the early return ignores.
            formListView.ItemSelected += (sender, e) =>
            {
                if (e.SelectedItem == null)
                    return;
                ((FixedListView)sender).SelectedItem = null;
            };

            formListView.SetBinding(ListView.ItemsSourceProperty, "FormList");
            formListView.SetBinding(VisualElement.IsVisibleProperty, "FormListVisible");
            // Both lists bind the same command name, so one command on the bound object handles
            // taps from either list.
            formListView.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");


            var contactListView = new FixedListView()
            {
                Header = new Label() { HeightRequest = 5 },
                BackgroundColor = Colors.BackgroundDark,
                ItemTemplate = new ListDataTemplateSelector(),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
            };

            contactListView.ItemSelected += (sender, e) =>
            {
                if (e.SelectedItem == null)
                    return;
                ((FixedListView)sender).SelectedItem = null;
            };

            contactListView.SetBinding(ListView.ItemsSourceProperty, "ContactsList");
            // Bound to a different property than the form list, so both lists can show at once if
            // both properties are true.
            contactListView.SetBinding(VisualElement.IsVisibleProperty, "ContactsTabVisible");
            contactListView.SetBinding(ItemTapped.CommandProperty, "ItemTappedCommand");


            var searchButton = new NavigationButton();
            searchButton.ButtonImg1.SetBinding(Button.CommandProperty, "SelectTabSearchCommand");
            searchButton.ButtonImg1.SetBinding(Button.TextProperty, "FormButtonText");
            searchButton.ButtonImg1.SetBinding(Button.TextColorProperty, "FormsButtonColor");
            // Each underline color is bound separately, so the bound object can color the selected
            // tab's underline differently from the other.
            searchButton.Underline.SetBinding(BackgroundColorProperty, "FormButtonUnderlineColor");

            var contactsButton = new NavigationButton();
            contactsButton.ButtonImg1.SetBinding(Button.CommandProperty, "SelectTabContactsCommand");
            contactsButton.ButtonImg1.SetBinding(Button.TextProperty, "ContactsButtonText");
            contactsButton.ButtonImg1.SetBinding(Button.TextColorProperty, "ContactsButtonColor");
            contactsButton.Underline.SetBinding(BackgroundColorProperty, "ContactsButtonUnderlineColor");

            _animation = new AnimationView()
            {
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            _animation.TitleMsg.SetBinding(Label.TextProperty, "NoResultsTitle");
            _animation.Description.SetBinding(Label.TextProperty, "NoResultsText");
            _animation.SetBinding(IsVisibleProperty, "AnimationVisible");

            var contents = new StackLayout()
            {
                BackgroundColor = Colors.BackgroundDark,
                Spacing = 0,
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0,
                        Children = {searchButton, contactsButton}
                    },
                    topNotification,
                    _animation,
                    formListView,
                    contactListView
                }
            };

            Grid mainLayout = new Grid() { };
            mainLayout.Add(contents);
            // The grid is passed to the base page's GetAppSurvey before it becomes Content.
            GetAppSurvey(mainLayout);
            Content = mainLayout;
        }
    }
}
