/*
 * Keeps translations and the maintenance status up to date. Language sync always pulls
 * translations. Maintenance sync skips the fetch when the stored sync date is less than 12 hours
 * old. Both fetches catch any failure and schedule one retry a minute later. Because each retry
 * can schedule another, retries go on until a fetch succeeds.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using Microsoft.Extensions.DependencyInjection;
using NativeMedia;

namespace GalroVex.Mobile.App.Services;

public class SynchronizationService : ISyncronizationService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly IMaintenanceService _maintenanceService;
    private readonly ILanguageService _languageService;
    private const int Duration = 12;  //hours
    private const int TryAgainInteval = 1; //min

    public SynchronizationService(ISettingsRepository settingsRepository,IMaintenanceService maintenanceService,ILanguageService languageService)
    {
        _settingsRepository = settingsRepository;
        _maintenanceService = maintenanceService;
        _languageService = languageService;
    }

    public async Task SynchronizeLanguage()
    {
        await FetchTranslations();
    }
    
    public async Task SynchronizeMaintenaceStatus()
    {
        var lastTimeSynced = await _settingsRepository.GetMaintenaceSyncDate();
        // With no stored sync date, the maintenance info is always fetched.
        if (lastTimeSynced.HasValue && !IsDurationExpired(lastTimeSynced.Value))
        {
            return;
        }
        await FetchMaintenaceInfo();
    }

    private bool IsDurationExpired(DateTime lastTimeSynced)
    {
        // For example, a last sync at 08:00 gives a next sync at 20:00, and at exactly 20:00 the
        // duration counts as expired.
        var synchronizeNextTime = lastTimeSynced.AddHours(Duration);
        var currentLocalDateTime = DateTime.Now;


        return synchronizeNextTime <= currentLocalDateTime;
    }
    
    private async Task FetchTranslations() {
        try
        {
            await _languageService.PullTranslations();
        }
        catch (Exception)
        {
            // The callback returns false, so this timer fires only once. The retry runs on a
            // background task, and a further failure schedules another timer.
            Application.Current.Dispatcher.StartTimer(TimeSpan.FromMinutes(TryAgainInteval), () =>
            {
                Task.Run( async () => {
                    await FetchTranslations();
                });
                return false;
            });
        }
    }
    
    public async Task FetchMaintenaceInfo() {
        try
        {
            await _maintenanceService.FetchMaintenanceInfo();
            // The sync date is stored only after a successful fetch. A failure leaves the old date
            // in place, so the next call fetches again.
            await _settingsRepository.SetMaintenanceSyncDate(DateTime.Now);
        }
        catch (Exception)
        {
            Application.Current.Dispatcher.StartTimer(TimeSpan.FromMinutes(TryAgainInteval), () =>
            {
                Task.Run( async () => {
                    await FetchMaintenaceInfo();
                });
                return false;
            });
        }
    }
}
