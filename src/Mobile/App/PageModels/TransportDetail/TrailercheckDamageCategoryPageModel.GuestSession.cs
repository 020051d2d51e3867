/*
 * Closes the current guest session when the page's matching command fires.
 */
using System.Threading.Tasks;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public partial class TrailercheckDamageCategoryPageModel
{
    private async Task CloseGuestSession()
    {
        await GuestSession.Close();
    }
}
