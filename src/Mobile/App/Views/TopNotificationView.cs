/*
 * Builds a notification banner from bindings alone: a thin coloured bar beside a bold title over a
 * description, on a bound background, with a one-unit divider below. Every value comes from the
 * BindingContext, so the banner only updates when that object raises change notifications for the
 * named properties.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views
{
	/// <summary>
	/// Reads everything from its BindingContext, expected to expose the BasePageModel
	/// TopNotification* properties; the view itself holds no state.
	/// </summary>
	public class TopNotificationView : ContentView
	{

		public TopNotificationView()
		{
			var leftBar = new BoxView { WidthRequest = 4 };
			leftBar.SetBinding(BoxView.BackgroundColorProperty, nameof(PageModels.BasePageModel.TopNotificationVerticalBarColor));
			leftBar.SetBinding(BoxView.IsVisibleProperty, nameof(PageModels.BasePageModel.TopNotificationVerticalBarVisible));

			var notificationTitle = new Label() { FontAttributes = FontAttributes.Bold };
			notificationTitle.SetBinding(Label.TextProperty, nameof(PageModels.BasePageModel.TopNotificationTitle));
			notificationTitle.SetBinding(Label.TextColorProperty, nameof(PageModels.BasePageModel.TopNotificationTitleColor));
			notificationTitle.SetBinding(Label.IsVisibleProperty, nameof(PageModels.BasePageModel.TopNotificationTitleVisibility));

			var notificationDescription = new Label();
			notificationDescription.SetBinding(Label.TextProperty, nameof(PageModels.BasePageModel.TopNotificationDescription));

			var notificationLayout = new Grid { Margin = new Thickness(10, 15) };
			notificationLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// The star row gives the description whatever height is left below the auto-sized
			// title.
			notificationLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			notificationLayout.Add(notificationTitle, 0, 0);
			notificationLayout.Add(notificationDescription, 0, 1);

			var container = new Grid
			{
				ColumnSpacing = 0,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition {Height = GridLength.Auto}
				},
				ColumnDefinitions =
				{
					new ColumnDefinition {Width = 4},
					new ColumnDefinition {Width = GridLength.Star}
				}
			};

			container.Add(leftBar, 0, 0);

			container.Add(notificationLayout, 1, 0);

			// Bound on the container rather than on the text layout, so the background spans both
			// columns.
			container.SetBinding(BoxView.BackgroundColorProperty,
				nameof(PageModels.BasePageModel.TopNotificationBackgroundColor));

			var bottomLine = new BoxView { BackgroundColor = Colors.Divider, HeightRequest = 1 };

			Content = new StackLayout
			{
				Spacing = 0,
				Children = { container, bottomLine }
			};

			// Visibility of the whole banner, divider included, follows TopNotification.
			this.SetBinding(VisualElement.IsVisibleProperty, nameof(PageModels.BasePageModel.TopNotification));
		}

	}
}
