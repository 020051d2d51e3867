/*
 * Gives the view a parameterless constructor that builds its XAML-declared layout.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using NodaTime;

namespace GalroVex.Mobile.App.Views.LoadDetails.TransportDetail
{
    public partial class TransportDetailView
    {
        public TransportDetailView()
        {
            // Without this call, the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
