/*
 * Declares one query whose nullable bool result can be true, false or null.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IGpsPushService
{
    Task<bool?> GetGuestSendTelematicsStatus();
}
