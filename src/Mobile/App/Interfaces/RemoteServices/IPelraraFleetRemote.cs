/*
 * Refit client that checks a license plate with a CheckInternalEquipmentRequest and receives a
 * plain bool answer.
 */
using GalroVex.Shared.Transports.PelraraFleet;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IPelraraFleetRemote
{
    [Post("/PelraraFleet/CheckInternalEquipmentByLicensePlate")]
    Task<bool> CheckInternalEquipmentByLicensePlate(CheckInternalEquipmentRequest request);
}
