/*
 * Declares a yes-or-no equipment check keyed by one license plate string.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IPelraraFleetService
{
    Task<bool> CheckInternalEquipmentByLicensePlate(string request);
}
