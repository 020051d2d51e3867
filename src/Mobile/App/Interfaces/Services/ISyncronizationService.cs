/*
 * Declares three async synchronization steps covering language, maintenance status and maintenance
 * info.
 */
namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ISyncronizationService
{
	Task SynchronizeLanguage();

    Task SynchronizeMaintenaceStatus();

	Task FetchMaintenaceInfo();
}
