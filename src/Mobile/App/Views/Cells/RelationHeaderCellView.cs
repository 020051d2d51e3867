/*
 * Builds the header cell of a relation view as a fixed-height dark panel. A route icon sits on the
 * left, then a source row and a destination row, each with a flag, a bold country name and a zip
 * code, and an action image on the right. The action column holds two stacked images bound to the
 * same ActionImage source. One carries the add command and shows when IsNotAlreadySaved is true;
 * the other carries the delete command and shows when IsAlreadySaved is true. Both commands
 * receive the bound RelationInfo as their parameter, so the binding context decides what a tap
 * does and which item it acts on.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Views.Cells
{
    public class RelationHeaderCellView : ViewCell
    {
        public RelationHeaderCellView()
        {
            // Height is the row height the hosting list gives this cell; the grid below also
            // requests 80 units and adds 20 units of margin above and below itself.
            Height = 80;
            // Two fixed 20-unit rows hold the source and the destination. The columns are 10 units
            // for the route icon, 22 for the flags, two equal star columns that split the
            // remaining width between names and zip codes, and 40 for the action image.
            var maingrid = new Grid
            {
                HeightRequest = 80,
                Margin = new Thickness(10, 20),
                BackgroundColor = Colors.BackgroundDark,
                ColumnSpacing = 5,
                RowSpacing = 0,
		        RowDefinitions =
                {
		            new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(20, GridUnitType.Absolute) }
                },

		        ColumnDefinitions =
                {
		            new ColumnDefinition { Width = new GridLength(10, GridUnitType.Absolute) },
		            new ColumnDefinition { Width = new GridLength(22, GridUnitType.Absolute) },
		            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(40, GridUnitType.Absolute) }
                }
            };


            var imgTo = new Image { VerticalOptions = LayoutOptions.Center, Source = "contact_fromto" };
            maingrid.Add(imgTo, 0, 0);
            // Spanning both rows lets one icon stand beside the source and destination lines
            // together.
            Grid.SetRowSpan(imgTo, 2);


            // AspectFit scales each flag into its 22-wide, 20-high cell without cropping.
            var imgSource = new Image { Aspect = Aspect.AspectFit };
            imgSource.SetBinding(Image.SourceProperty, "SourceFlag");
            var imgDest = new Image { Aspect = Aspect.AspectFit };
            imgDest.SetBinding(Image.SourceProperty, "DestinationFlag");

           
            var sourcelabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            sourcelabel.SetBinding(Label.TextProperty, "SourceCountryName");

            var destlabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start
            };
            destlabel.SetBinding(Label.TextProperty, "DestinationCountryName");

            var sourceZiplabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            // The zip labels align to the end of their star column, so they sit against the action
            // image while the names start at the flag.
            sourceZiplabel.SetBinding(Label.TextProperty, "SourceZipCode");
            var destZiplabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            destZiplabel.SetBinding(Label.TextProperty, "DestinationZipCode");

            maingrid.Add(imgSource, 1, 0);
            maingrid.Add(sourcelabel, 2, 0);
            maingrid.Add(sourceZiplabel, 3, 0);
            

            maingrid.Add(imgDest, 1, 1);
            maingrid.Add(destlabel, 2, 1);
            maingrid.Add(destZiplabel, 3, 1);

            var speachBubleAdd = new Image { WidthRequest = 40, HeightRequest = 40 };
            speachBubleAdd.SetBinding(Image.SourceProperty, "ActionImage");
            // The delete image below binds its visibility to IsAlreadySaved. If both flags were
            // true, the two images would overlap in the same cell, and the delete image, added
            // later, would be drawn on top.
            speachBubleAdd.SetBinding(VisualElement.IsVisibleProperty, "IsNotAlreadySaved");
            var addTapGestureRecognizer = new TapGestureRecognizer();
            // The command and its parameter are bindings resolved from the cell's binding context,
            // so a tap runs that context's AddContactPersonCommand with its RelationInfo.
            addTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "AddContactPersonCommand");
            addTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "RelationInfo");
            speachBubleAdd.GestureRecognizers.Add(addTapGestureRecognizer);
            maingrid.Add(speachBubleAdd, 4, 0);
            Grid.SetRowSpan(speachBubleAdd, 2);


            var speachBubleDelete = new Image { WidthRequest = 40, HeightRequest = 40 };
            speachBubleDelete.SetBinding(Image.SourceProperty, "ActionImage");
            speachBubleDelete.SetBinding(VisualElement.IsVisibleProperty, "IsAlreadySaved");
            var deleteTapGestureRecognizer = new TapGestureRecognizer();
            deleteTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteContactPersonCommand");
            deleteTapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "RelationInfo");
            speachBubleDelete.GestureRecognizers.Add(deleteTapGestureRecognizer);
            // The delete image goes in the same column and span as the add image; only the
            // visibility bindings keep the two apart.
            maingrid.Add(speachBubleDelete, 4, 0);
            Grid.SetRowSpan(speachBubleDelete, 2);

            
            
            View = maingrid;
        }
    }
}
