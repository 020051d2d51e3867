/*
 * Builds a centred dark panel with a bold title label above a description label, both inside a
 * square area; callers set their text through the TitleMsg and Description properties.
 */
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.CustomViews;

public class AnimationView : ContentView
{
	public static readonly BindableProperty CommandProperty = BindableProperty.Create(propertyName: "Command", returnType: typeof(Command), declaringType: typeof(Command), defaultValue: null, defaultBindingMode: BindingMode.OneWay);



	public Command Command
	{
		get
		{
			return (Command)GetValue(CommandProperty);
		}
	}

	Label description;

	public Label Description
	{
		get { return description; }
		set
		{
			if (object.Equals(description, value))
				return;

			description = value;

			OnPropertyChanged(nameof(Description));
		}
	}

	Label titleMsg;

	public Label TitleMsg
	{
		get { return titleMsg; }
		set
		{
			if (object.Equals(titleMsg, value))
				return;

			titleMsg = value;

			OnPropertyChanged(nameof(TitleMsg));
		}
	}
	public AnimationView()
	{
		// The constructor assigns through the setters, so change notifications fire; Content
		// captures these instances, so assigning a new label later does not change what is shown.
		TitleMsg = new Label
		{
			HorizontalTextAlignment = TextAlignment.Center,
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness(20, 40, 20, 0)
		};
		Description = new Label
		{
			HorizontalTextAlignment = TextAlignment.Center,
			Margin = new Thickness(20, 0)
		};
		Content = new StackLayout
		{
			BackgroundColor = Colors.BackgroundDark,
			VerticalOptions = LayoutOptions.Center,
			Children =
			{
				new StackLayout
				{
					// Width and height both take the screen width, making the inner area a square.
					WidthRequest = App.ScreenSize.Width,
					HeightRequest = App.ScreenSize.Width,
					Children =
					{
						TitleMsg,
						Description
					}
				}
			}
		};
	}
}
