/*
 * Builds this page's layout in code, binding its notices, upload area and document list to
 * view-model properties.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using GalroVex.Mobile.App.Views.Transports;

namespace GalroVex.Mobile.App.Pages.TransportDetail;

public partial class FreightDocumentsPage : TemplatedBasePage
{
	private Grid contentGrid;

	/// <summary>
	/// Rows 0 and 1 each hold two overlapping views, and bound visibility flags decide which ones
	/// show.
	/// </summary>
	private void InitializeComponent()
	{
		var darkText = new Color(0.2f, 0.2f, 0.2f, 1f);

		contentGrid = new Grid();

		SetBinding(Page.TitleProperty, new Binding("Title"));
		SetValue(VisualElement.BackgroundColorProperty, global::GalroVex.Mobile.App.Helpers.Colors.White);

		var closeItem = new ToolbarItem
		{
			IconImageSource = ImageSource.FromFile("header_close"),
			Order = ToolbarItemOrder.Primary
		};
		closeItem.SetBinding(MenuItem.CommandProperty, new Binding("CloseGuestSessionCommand"));
		ToolbarItems.Add(closeItem);

		var layoutGrid = new Grid
		{
			RowDefinitions =
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Star),
				new RowDefinition(GridLength.Auto)
			}
		};

		// Yellow notice
		var yellowLayout = new VerticalStackLayout
		{
			Padding = new Thickness(20),
			BackgroundColor = new Color(1f, 1f, 0.8980392f, 1f)
		};
		Grid.SetRow(yellowLayout, 0);
		yellowLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("YellowVisible"));

		var yellowLabel1 = new Label { FontSize = 15, TextColor = darkText };
		yellowLabel1.SetBinding(Label.TextProperty, new Binding("Yellow1"));
		yellowLayout.Children.Add(yellowLabel1);

		var yellowLabel2 = new Label { FontSize = 15, TextColor = darkText };
		yellowLabel2.SetBinding(Label.TextProperty, new Binding("Yellow2"));
		yellowLayout.Children.Add(yellowLabel2);

		layoutGrid.Children.Add(yellowLayout);

		// Status view
		var statusView = new ContentView { Margin = new Thickness(20) };
		Grid.SetRow(statusView, 0);
		statusView.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StatusColorBackground"));
		statusView.SetBinding(VisualElement.IsVisibleProperty, new Binding("StatusVisible"));

		var statusGrid = new Grid
		{
			ColumnDefinitions =
			{
				new ColumnDefinition(new GridLength(5)),
				new ColumnDefinition(GridLength.Star)
			}
		};

		var statusBar = new ContentView { WidthRequest = 5 };
		Grid.SetColumn(statusBar, 0);
		statusBar.SetBinding(VisualElement.BackgroundColorProperty, new Binding("StatusColorPrimary"));
		statusGrid.Children.Add(statusBar);

		var statusLines = new StackLayout
		{
			Margin = new Thickness(15, 10),
			Spacing = 5
		};
		Grid.SetColumn(statusLines, 1);

		var statusTitle = new Label
		{
			FontAttributes = FontAttributes.Bold,
			FontSize = 14,
			LineBreakMode = LineBreakMode.TailTruncation,
			MaxLines = 1
		};
		statusTitle.SetBinding(Label.TextProperty, new Binding("StatusTitle"));
		statusTitle.SetBinding(Label.TextColorProperty, new Binding("StatusColorPrimary"));
		statusLines.Children.Add(statusTitle);

		Label CreateStatusSubTitle(string visiblePath, string textPath, bool truncate)
		{
			var subTitle = new Label
			{
				FontAttributes = FontAttributes.Bold,
				FontSize = 14,
				TextColor = darkText
			};
			if (truncate)
			{
				subTitle.LineBreakMode = LineBreakMode.TailTruncation;
				subTitle.MaxLines = 1;
			}
			subTitle.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));
			subTitle.SetBinding(Label.TextProperty, new Binding(textPath));
			return subTitle;
		}

		StackLayout CreateStatusTextLine(string visiblePath, string textPath)
		{
			var line = new StackLayout { Orientation = StackOrientation.Horizontal };
			line.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath));

			var icon = new Image
			{
				Aspect = Aspect.AspectFill,
				HeightRequest = 15,
				WidthRequest = 15
			};
			icon.SetBinding(VisualElement.IsVisibleProperty, new Binding("StatusIconVisible"));
			icon.SetBinding(Image.SourceProperty, new Binding("StatusIcon"));
			line.Children.Add(icon);

			var text = new Label
			{
				FontSize = 14,
				LineBreakMode = LineBreakMode.TailTruncation,
				MaxLines = 1,
				TextColor = darkText
			};
			text.SetBinding(Label.TextProperty, new Binding(textPath));
			line.Children.Add(text);

			return line;
		}

		statusLines.Children.Add(CreateStatusSubTitle("StatusSubTitleVisible1", "StatusSubTitle1", false));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible1", "StatusText1"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible2", "StatusText2"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible3", "StatusText3"));
		statusLines.Children.Add(CreateStatusSubTitle("StatusSubTitleVisible2", "StatusSubTitle2", true));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible4", "StatusText4"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible5", "StatusText5"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible6", "StatusText6"));
		statusLines.Children.Add(CreateStatusSubTitle("StatusSubTitleVisible3", "StatusSubTitle3", true));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible7", "StatusText7"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible8", "StatusText8"));
		statusLines.Children.Add(CreateStatusTextLine("StatusTextVisible9", "StatusText9"));

		statusGrid.Children.Add(statusLines);
		statusView.Content = statusGrid;
		layoutGrid.Children.Add(statusView);

		// Gray text
		var grayTextView = new VerticalStackLayout { Margin = new Thickness(20, 0) };
		Grid.SetRow(grayTextView, 1);
		grayTextView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsGrayTextVisible"));

		var grayTextLine = new ContentView
		{
			BackgroundColor = new Color(0.8745098f, 0.8980392f, 0.9098039f, 1f),
			HeightRequest = 1,
			HorizontalOptions = LayoutOptions.FillAndExpand
		};
		grayTextView.Children.Add(grayTextLine);

		var grayText = new Label
		{
			Margin = new Thickness(0, 10),
			FontSize = 14,
			LineHeight = 1.3,
			TextColor = new Color(0.6f, 0.6f, 0.6f, 1f)
		};
		grayText.SetBinding(Label.TextProperty, new Binding("GrayText"));
		grayTextView.Children.Add(grayText);

		layoutGrid.Children.Add(grayTextView);

		// Upload area
		var uploadLayout = new VerticalStackLayout
		{
			Padding = new Thickness(20),
			Spacing = 10
		};
		Grid.SetRow(uploadLayout, 1);
		uploadLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("UploadAllowed"));

		var cameraImage = new Image
		{
			Aspect = Aspect.AspectFill,
			HeightRequest = 50,
			HorizontalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("frachtdokumentupload_camera"),
			VerticalOptions = LayoutOptions.Center,
			WidthRequest = 50
		};
		var addPhotoTap = new TapGestureRecognizer();
		addPhotoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("AddPhotoCommand", BindingMode.OneTime));
		cameraImage.GestureRecognizers.Add(addPhotoTap);
		uploadLayout.Children.Add(cameraImage);

		var maxDocumentsSpan = new Span();
		maxDocumentsSpan.SetBinding(Span.TextProperty, new Binding("MaxDocuments"));
		var allowedFormatsSpan = new Span();
		allowedFormatsSpan.SetBinding(Span.TextProperty, new Binding("AllowedFormats"));
		var maxPerDocumentSpan = new Span();
		maxPerDocumentSpan.SetBinding(Span.TextProperty, new Binding("MaxPerDocument"));

		var limits = new FormattedString();
		limits.Spans.Add(maxDocumentsSpan);
		limits.Spans.Add(new Span { Text = ": 10" });
		limits.Spans.Add(new Span { Text = "\n" });
		limits.Spans.Add(allowedFormatsSpan);
		limits.Spans.Add(new Span { Text = ": JPG, TIFF, PNG" });
		limits.Spans.Add(new Span { Text = "\n" });
		limits.Spans.Add(maxPerDocumentSpan);
		limits.Spans.Add(new Span { Text = ": 3MB" });

		var limitsLabel = new Label
		{
			HorizontalTextAlignment = TextAlignment.Center,
			FormattedText = limits
		};
		uploadLayout.Children.Add(limitsLabel);

		layoutGrid.Children.Add(uploadLayout);

		// Document list
		var collectionView = new CollectionView
		{
			Margin = new Thickness(20, 0, 25, 0),
			Footer = "",
			Header = "",
			ItemsLayout = LinearItemsLayout.Vertical,
			ItemTemplate = CreatePhotoTemplate()
		};
		Grid.SetRow(collectionView, 2);
		collectionView.SetBinding(ItemsView.EmptyViewProperty, new Binding("EmptyText"));
		collectionView.SetBinding(VisualElement.IsVisibleProperty, new Binding("UploadAllowed"));
		collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Items"));
		layoutGrid.Children.Add(collectionView);

		var documentButtons = new DocumentButtons();
		Grid.SetRow(documentButtons, 3);
		layoutGrid.Children.Add(documentButtons);

		contentGrid.Children.Add(layoutGrid);
		Content = contentGrid;
	}
}
