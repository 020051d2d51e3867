/*
 * Tracks server-announced maintenance windows. The constructor queues an immediate status fetch on
 * the main thread and starts a repeating 12-hour timer. Each fetch stores the response in settings
 * and recomputes IsMaintenance from the stored window. When the state changes from not in
 * maintenance to in maintenance, a 15-minute timer starts that keeps refetching. The warning
 * window and the popup-shown flag are also kept in settings.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Maintenance;

namespace GalroVex.Mobile.App.Services;

public class MaintenanceService : IMaintenanceService {
    private readonly ISettingsRepository _settingsRepository;
    private readonly ILanguageService _languageService;
    private readonly IMaintenanceRemote _maintenanceRemote;
    /// <summary>
    /// These delegates are handed to dispatcher timers, and a timer keeps firing for as long as its
    /// delegate returns true.
    /// </summary>
    public Func<bool> SchedueledMantenaceCheck;
    public Func<bool> MantenaceCheck;

    /// <summary>
    /// Both properties are static, so their values are shared across instances. _isMaintenance
    /// holds the value from the previous fetch and is compared with the new one to detect entering
    /// maintenance.
    /// </summary>
    private static bool IsMaintenance { get; set; }
    private static bool _isMaintenance { get; set; }

    public MaintenanceService(IHttpClientService httpClientService, ISettingsRepository settingsRepository,
        ILanguageService languageService) {
        _settingsRepository = settingsRepository;
        _languageService = languageService;
        _maintenanceRemote = Refit.RestService.For<IMaintenanceRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);

        SchedueledMantenaceCheck = SchedueledMantenace;
        MantenaceCheck = Mantenace;
        Task.Run(() => {
            // The first fetch is queued on the main thread, and its errors are caught inside
            // CheckMaintenanceStatus.
            MainThread.BeginInvokeOnMainThread(async ()=> await CheckMaintenanceStatus());
            Application.Current.Dispatcher.StartTimer(TimeSpan.FromHours(12),  SchedueledMantenaceCheck);
        });
    }

    public async Task CheckMaintenanceStatus() {
        try {
            await FetchMaintenanceInfo();
        }
        catch (Exception ex) {
            Console.WriteLine($"Error: {ex.Message}");
        }
    }
    
    
    /// <summary>
    /// This always returns true, so the 12-hour timer never stops.
    /// </summary>
    private bool SchedueledMantenace() {
        MainThread.BeginInvokeOnMainThread(async ()=> await CheckMaintenanceStatus());
        return true;
    }
    
    /// <summary>
    /// It returns IsMaintenance as set by the last completed fetch, not by the fetch it queues. So
    /// the 15-minute timer stops on the first tick after a fetch found no active maintenance.
    /// </summary>
    private bool Mantenace() {
         MainThread.BeginInvokeOnMainThread(async ()=> await CheckMaintenanceStatus());
        return IsMaintenance;
    }

    public async Task<MaintenanceResponse?> FetchMaintenanceInfo() {
        var maintenanceRequest = new BaseRequest {
            Language = await _languageService.GetCurrentSelectedLanguage(),
        };

        MaintenanceResponse? maintenanceResponse = await _maintenanceRemote.GetMaintenanceStatus(maintenanceRequest);
        
        await _settingsRepository.SetMaintenanceInfo(maintenanceResponse);
        IsMaintenance = await IsInMaintenance();
        // The timer starts only on the change from false to true. For example, previous false and
        // current true starts it, while true followed by true starts nothing new.
        if (!_isMaintenance && IsMaintenance) {
            MainThread.BeginInvokeOnMainThread(async ()=> await CheckMaintenanceStatus());
            Application.Current.Dispatcher.StartTimer(TimeSpan.FromMinutes(15), MantenaceCheck);
        }

        _isMaintenance = IsMaintenance;
        
        return maintenanceResponse;
    }

    public async Task<MaintenanceResponse?> LoadLocalMaintenanceInfo() {
        var result = await _settingsRepository.GetMaintenanceInfo();

        return result;
    }

    public async Task<bool> IsInMaintenance() {
        
        var maintenanceInfo = await LoadLocalMaintenanceInfo();

        if (maintenanceInfo == null) {
            return false;
        }

        // A window that has already ended clears the stored info. If MaintenanceEnd is null, this
        // comparison is false and the null check below handles it.
        if (DateTime.Now > maintenanceInfo.MaintenanceEnd)   {
            await _settingsRepository.SetMaintenanceInfo(null); //reset
            return false;
        }

        if (maintenanceInfo.MaintenanceStart == null ||
            maintenanceInfo.MaintenanceEnd == null) {
            return false;
        }

        // The window includes both its start and its end.
        if (maintenanceInfo.MaintenanceStart <= DateTime.Now &&
            DateTime.Now <= maintenanceInfo.MaintenanceEnd) {
            return true;
        }
        
        // Outside both the maintenance window and the warning window, the popup-shown flag is
        // reset to false.
        if(await IsMaintenanceWarning() == false)
            await _settingsRepository.SetWarningPopupShown(false);
        return false;
    }

    public async Task<bool> IsMaintenanceWarning() {
        var maintenanceInfo = await _settingsRepository.GetMaintenanceInfo();

        if (maintenanceInfo == null || maintenanceInfo.WarningStart == null) {
            return false;
        }

        // The warning window runs from WarningStart, inclusive, up to MaintenanceStart, exclusive.
        // A null MaintenanceStart makes the second comparison false.
        if (maintenanceInfo.WarningStart <= DateTime.Now &&
            DateTime.Now < maintenanceInfo.MaintenanceStart) {
            return true;
        }

        return false;
    }

    public async Task SetWarningPopupShown() {
        await _settingsRepository.SetWarningPopupShown(true);
    }

    public async Task<bool> CheckWarningPopupAlreadyShown() {
        return await _settingsRepository.GetWarningPopupShown();
    }
}
