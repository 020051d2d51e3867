/*
 * Builds its layout from compiled XAML through InitializeComponent and adds no logic in code.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage : TemplatedBasePage
    {
        public SplashPage()
        {
            InitializeComponent();
        }
    }
}
