/*
 * Code-behind whose constructor only loads the XAML-defined layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Views.Transports
{
	public partial class DocumentButtons : ContentView
    {
        public DocumentButtons()
        {
            InitializeComponent();
        }
    }
}
