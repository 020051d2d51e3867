/*
 * Declares fetching and locally loading maintenance info, two boolean state checks, and recording
 * and checking whether the warning popup was shown.
 */
using GalroVex.Shared.Models.Maintenance;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IMaintenanceService
{
	Task<MaintenanceResponse> FetchMaintenanceInfo();

	Task<MaintenanceResponse> LoadLocalMaintenanceInfo ();

	Task<bool> IsInMaintenance();

	Task<bool> IsMaintenanceWarning();

	Task SetWarningPopupShown();

	Task<bool> CheckWarningPopupAlreadyShown();
}
