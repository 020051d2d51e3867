/*
 * Pairs a given string with a true flag in a tuple through one private static helper.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace GalroVex.Mobile.App.Pages.TransportDetail {
    public partial class MilestoneDetailPage : TemplatedBasePage {
        private sealed partial class EntryHelpers {
            /// <summary>
            /// The string is returned unchanged, even when null or empty; the flag is always true.
            /// </summary>
            private static (string, bool) ToSetEntry(string value) {
                return (value, true);
            }
        }
    }
}
