using GalroVex.Mobile.App.Pages.Common;
using GalroVex.Mobile.App.Pages.Transports.Models;
using GalroVex.Mobile.App.Pages.Transports.Services;
using GalroVex.Mobile.App.Pages.Transports.Services.Models;
using GalroVex.Mobile.App.Pages.Transports.TransportDetail;
using GalroVex.Mobile.App.Pages.Transports.TransportList;
using GalroVex.Mobile.App.Pages.Transports.ViewModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MilestoneDetailPage : TemplatedBasePage {
        private sealed partial class EntryHelpers {
            /// <summary>
            /// Pairs the given text with a true flag, marking it as set; the value is passed
            /// through as is, so a null or empty string is still flagged set.
            /// </summary>
            private static (string, bool) ToSetEntry(string value) {
                return (value, true);
            }
        }
    }
}
