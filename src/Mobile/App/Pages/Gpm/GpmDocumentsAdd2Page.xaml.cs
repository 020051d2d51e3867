/*
 * Builds, in code, a form page for adding a document: a number entry, two tappable date fields, a
 * four-column photo list and a send button. Every view is bound by property or command name to the
 * page model set as the binding context. Notification views sit above the form, and both are held
 * in _content, which starts hidden. When a GpmDocumentsAdd2PageModel becomes the binding context,
 * the page passes _content to it through its Content property.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Controls;
using DLToolkit.Maui.Controls.FlowListView;
using GalroVex.Mobile.App.Views.CustomViews;
using GalroVex.Mobile.App.PageModels.Gpm;
using Colors = GalroVex.Mobile.App.Helpers.Colors;

namespace GalroVex.Mobile.App.Pages.Gpm
{
    public class GpmDocumentsAdd2Page : TemplatedBasePage
    {
        /// <summary>
        /// Holds the form layout built in the constructor. It is passed to the page model whenever
        /// a matching binding context is set.
        /// </summary>
        VerticalStackLayout _content;

        public GpmDocumentsAdd2Page()
        {
            var topNotificationView = new Views.TopNotificationView();
            // Shows the top notification view only while the model's TopNotification value is
            // true.
            topNotificationView.SetBinding(IsVisibleProperty, nameof(GpmDocumentsAdd2PageModel.TopNotification));

            var titleLabel = new Label { FontAttributes = FontAttributes.Bold };
            titleLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.NotificationTitle));
            var notificationLabel = new Label();
            notificationLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.NotificationText));
            var notificationStackLayout = new VerticalStackLayout
            {
                Children = { titleLabel, notificationLabel }
            };

            // The outer view has the divider colour and the inner info panel has a 1-unit bottom
            // margin, so a 1-unit divider line shows under the notification text.
            var notificationContentView = new ContentView
            {
                BackgroundColor = Colors.Divider,
                Content = new ContentView
                {
                    BackgroundColor = Colors.Info, Padding = new Thickness(10, 15), Margin = new Thickness(0, 0, 0, 1),
                    Content = notificationStackLayout
                }
            };
            notificationContentView.SetBinding(IsVisibleProperty,nameof(GpmDocumentsAdd2PageModel.IsVisibleNotification));

            VerticalStackLayout surveyStackLayout = new VerticalStackLayout
            {
                Children = { topNotificationView, notificationContentView }
            };
                
            var docNumberLabel = new Label { FontAttributes = FontAttributes.Bold };
            docNumberLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.DocumentNumberLabelText));
            docNumberLabel.SetBinding(Entry.TextColorProperty, nameof(GpmDocumentsAdd2PageModel.DocumentNumberLabelTextColor));
            // Document numbers are capped at 30 characters by the entry itself.
            var docNumberEntry = new LoginEntry { MaxLength = 30 };
            docNumberEntry.SetBinding(Entry.TextProperty, nameof(GpmDocumentsAdd2PageModel.DocumentNumber));
            docNumberEntry.Focus();
            // A divider-coloured grid with padding 1 around the entry draws a 1-unit border on
            // every side.
            var docNumberEntryContainer = new Grid
            {
                BackgroundColor = Colors.Divider, Padding = 1,
                Children = { docNumberEntry }
            };

            var issuedOnDateLabel = new Label { FontAttributes = FontAttributes.Bold };
            issuedOnDateLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.IssuedOnDateLabelText));
            var issuedOnDateEntry = new DatePickerEntry();
            // The date fields are not edited directly. Their text and colour come from the model,
            // and a tap runs IssuedOnCommand or ValidUntilCommand to change them.
            issuedOnDateEntry.Title.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.IssuedOnDateText));
            issuedOnDateEntry.Title.SetBinding(Label.TextColorProperty, nameof(GpmDocumentsAdd2PageModel.IssuedOnDateTextColor));
            var issueOnSelectDateTapGesture = new TapGestureRecognizer();
            issueOnSelectDateTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmDocumentsAdd2PageModel.IssuedOnCommand));
            issuedOnDateEntry.GestureRecognizers.Add(issueOnSelectDateTapGesture);

            var expirationDateLabel = new Label { FontAttributes = FontAttributes.Bold };
            expirationDateLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.ValidUntilDateLabelText));
            var expirationDateEntry = new DatePickerEntry();
            expirationDateEntry.Title.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.ValidUntilDateText));
            expirationDateEntry.Title.SetBinding(Label.TextColorProperty, nameof(GpmDocumentsAdd2PageModel.ValidUntilDateTextColor));
            var expirationSelectDateTapGesture = new TapGestureRecognizer();
            expirationSelectDateTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmDocumentsAdd2PageModel.ValidUntilCommand));
            expirationDateEntry.GestureRecognizers.Add(expirationSelectDateTapGesture);

            // Photo FlowListView
            var docUploadLabel = new Label {  FontAttributes = FontAttributes.Bold };
            docUploadLabel.SetBinding(Label.TextProperty, nameof(GpmDocumentsAdd2PageModel.DocumentUploadLabelText));
            // Shows the photo items four per row, each drawn by a DynamicTakePhotoView.
            // FlowColumnExpand.None keeps cells from stretching to fill leftover space.
            var documentsFlowList = new FlowListView
            {
                BackgroundColor = Colors.Transparent,
                Margin = new Thickness(5, 0),
                FlowColumnCount = 4,
                SeparatorVisibility = SeparatorVisibility.None,
                FlowColumnExpand = FlowColumnExpand.None,
                FlowColumnTemplate = new DataTemplate(typeof(Views.DynamicTakePhotoView))
            };
            // These bindings use plain strings, resolved at runtime against the binding context.
            // RowHeight sets both the row height and the list's requested height, so the Auto grid
            // row that holds the list takes its height from this one value.
            documentsFlowList.SetBinding(ListView.RowHeightProperty, "RowHeight");
            documentsFlowList.SetBinding(HeightRequestProperty, "RowHeight");
            documentsFlowList.SetBinding(FlowListView.FlowItemsSourceProperty, "Items");
            // The model receives the tapped photo item and the command run on each tap.
            documentsFlowList.SetBinding(FlowListView.FlowLastTappedItemProperty, "LastTappedItem");
            documentsFlowList.SetBinding(FlowListView.FlowItemTappedCommandProperty, "ItemTappedCommand");

            // Only enabled state and text are bound on the button. No command is bound on the
            // button itself.
            var sendButton = new LkwButton { HeightRequest = 40, Margin = new Thickness(0, 5, 0, 10) };
            sendButton.SetBinding(KewlButton.IsEnabledProperty, nameof(GpmDocumentsAdd2PageModel.IsSendButtonEnabled));
            sendButton.SetBinding(KewlButton.TextProperty, nameof(GpmDocumentsAdd2PageModel.SendButtonText));
            var sendButtonSL = new StackLayout
            {
                Children = { sendButton }
            };
            // Sending is wired through a tap gesture on the layout around the button, which runs
            // SendButtonCommand.
            var saveNewDocumentTapGesture = new TapGestureRecognizer();
            saveNewDocumentTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(GpmDocumentsAdd2PageModel.SendButtonCommand));
            sendButtonSL.GestureRecognizers.Add(saveNewDocumentTapGesture);

            // Holds three pairs of rows, each a 20-unit label row above a 40-unit field row. These
            // are followed by a 20-unit label row, an Auto row sized to the photo list and a Star
            // row for the send button, which takes the remaining height.
            var gridDocAdd = new Grid
            {
                Margin = 10,
                RowSpacing = 5,
                RowDefinitions =
                {
                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(40)),

                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(40)),

                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(new GridLength(40)),

                    new RowDefinition(new GridLength(20)),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Star)
                }
            };
            // Each Add call takes the view, then column 0, then the row index. Row indices 0 to 8
            // match the order of the nine row definitions above.
            gridDocAdd.Add(docNumberLabel, 0, 0);
            gridDocAdd.Add(docNumberEntryContainer, 0, 1);

            gridDocAdd.Add(issuedOnDateLabel, 0, 2);
            gridDocAdd.Add(issuedOnDateEntry, 0, 3);

            gridDocAdd.Add(expirationDateLabel, 0, 4);
            gridDocAdd.Add(expirationDateEntry, 0, 5);

            gridDocAdd.Add(docUploadLabel, 0, 6);
            gridDocAdd.Add(documentsFlowList, 0, 7);

            gridDocAdd.Add(sendButtonSL, 0, 8);

            // The form starts hidden here and is handed to the model in OnBindingContextChanged.
            _content = new VerticalStackLayout
            {
                Children = { surveyStackLayout, gridDocAdd },
                IsVisible = false
            };

            var mainScrollView = new ScrollView
            {
                Content = _content
            };

            // The scroll view is the only child of mainGrid when it is passed to GetAppSurvey,
            // which runs before the grid becomes the page content.
            var mainGrid = new Grid { mainScrollView };

            GetAppSurvey(mainGrid);
            Content = mainGrid;
        }

        /// <summary>
        /// The base call runs first, then the form layout is handed to the model. A null context or
        /// any other type leaves no model to update, and nothing further happens.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext is GpmDocumentsAdd2PageModel model)
                model.Content = _content;
        }
    }
}
