/*
 * Pushes the device's GPS position to a remote endpoint and switches location tracking on or off
 * per platform. UpdateLocation sends only when both the GPS and telematics settings allow it and
 * the guest telematics check passes. It then builds the position from stored partner, plate and
 * service data, choosing the sources by whether the session is a guest login, and skips the push
 * when no licence plate is known. Enable and Disable save the GPS flag first and then act per
 * platform. RunIfEnabled restarts iOS tracking from the stored flag.
 */
using CommunityToolkit.Mvvm.Messaging;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.Gps;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;

namespace GalroVex.Mobile.App.Services;

public class LocationUpdateService : ILocationUpdateService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ILanguageService _languageService;
    private readonly IGpsPushRemote _gpsPushRemote;

    public LocationUpdateService(IHttpClientService httpClientService, ISettingsRepository settingsRepository, ILanguageService languageService)
    {
        _settingsRepository = settingsRepository;
        _languageService = languageService;
        _gpsPushRemote = Refit.RestService.For<IGpsPushRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }

    public async Task UpdateLocation(double latitude, double longitude, double speed)
    {
        var gpsAllowed = await _settingsRepository.GetGpsAllowed();
        var telematicsAllowed = await _settingsRepository.GetTelematicsForOrderDetailsAllowed();

        // Both settings must be true. If either is false, the method returns before any request is
        // built.
        if (!gpsAllowed || !telematicsAllowed) return;
        if (!await Fleet.CheckGuestTelematicsStatusOnIosLocationChanged()) return; //avoid push

        var request = new GpsRequest
        {
            Language = await _languageService.GetCurrentSelectedLanguage(),
            Position = new Position
            {
                PartnerNumber = await GetPartnerNumber(),
                Truck = await _settingsRepository.GetTelematicsPlateNumber(),
                DeviceID = ExtensionMethods.DeviceId(),
                Time = new DateTimeOffset(DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture),
                Latitude = latitude.ToString(CultureInfo.InvariantCulture),
                Longitude = longitude.ToString(CultureInfo.InvariantCulture),
                Speed = speed < 0 ? "0" : speed.ToString(CultureInfo.InvariantCulture),
                LicencePlateList = await PrepareLicencePlateList(),
                ServiceIdList = await PrepareServiceIdList(),
            }
        };

        // With no plates nothing is pushed, and the stored last-push request and date stay
        // unchanged.
        if (request.Position.LicencePlateList.Length == 0) return;

        // A failed push is only written to the console. Execution continues, so the request and
        // date below are stored even when the push failed.
        try
        {
            await _gpsPushRemote.PushGpsPosition(request);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error: {ex.Message}");
        }

        await _settingsRepository.SetLastPushGpsPositionRequest(request);
        // Only the UTC calendar date is stored, without the time of day.
        await _settingsRepository.SetLastPushGpsPositionDate(DateTime.Now.ToUniversalTime().Date);
    }

    public Task<bool> CheckShouldUpdate()
    {
        return _settingsRepository.GetGpsAllowed();
    }

    public async Task Enable()
    {
        await _settingsRepository.SetGpsAllowed(true);

        // The platform is matched by its string name. On any platform other than iOS and Android,
        // only the stored flag changes.
        switch (DeviceInfo.Platform.ToString())
        {
            case "iOS":
            {
                App.ServiceProvider.GetService<ILocationManagerService>().Enable();
                break;
            }
            case "Android":
            {
                // On Android, enabling is done by sending a message through the messenger to
                // whichever receiver handles it, not by a direct call.
                WeakReferenceMessenger.Default.Send(new Helpers.Messages.EnableGpsOnAndroidMessageItem("EnableGpsOnAndroid"));
                break;
            }
        }
    }

    /// <summary>
    /// Only iOS is handled here; on other platforms the method does nothing. The stored GPS flag
    /// decides whether the iOS location manager is started.
    /// </summary>
    public async Task RunIfEnabled() {
        
        switch (DeviceInfo.Platform.ToString())
        {
            case "iOS":
            {
                var shouldEnable = await CheckShouldUpdate();
                if (shouldEnable) App.ServiceProvider.GetService<ILocationManagerService>().Enable();
                break;
            }
        }
    }

    public async Task Disable()
    {
        await _settingsRepository.SetGpsAllowed(false);

        // Only the iOS location manager is stopped here. On other platforms, just the stored flag
        // changes.
        switch (DeviceInfo.Platform.ToString())
        {
            case "iOS":
            {
                App.ServiceProvider.GetService<ILocationManagerService>().Disable();
                break;
            }
        }
    }

    /// <summary>
    /// Guest sessions report partner 0 only for transport deep links and an empty string otherwise.
    /// Regular sessions send the stored partner number, or an empty string when it is null.
    /// </summary>
    private async Task<string> GetPartnerNumber()
    {
        long? partnerNumber = null;
        if (App.IsGuestLoginSession)
        {
            if (App.HashLinkType == DeepLinkType.Transport)
                partnerNumber = 0;
        }
        else
        {
            partnerNumber = await _settingsRepository.GetPartnerNumber();
        }

        return partnerNumber?.ToString() ?? string.Empty;
    }

    private async Task<string[]> PrepareLicencePlateList()
    {
        var plates = Array.Empty<string>();

        if (App.IsGuestLoginSession)
            plates = await PrepareGuestLicencePlates();
        else
            plates = await PrepareLicencePlates();

        return plates;
    }

    /// <summary>
    /// Merges the telematics truck plate, if one is set, with the transport plates and removes
    /// duplicates. For example, truck "A" and transports ["A","B"] give ["A","B"], with the truck
    /// plate first.
    /// </summary>
    private async Task<string[]> PrepareLicencePlates()
    {
        var truckLicencePlate = await _settingsRepository.GetTelematicsPlateNumber();

        var truckLicencePlateArray = string.IsNullOrEmpty(truckLicencePlate)
            ? Array.Empty<string>()
            : new[] { truckLicencePlate };
        var transportLicencePlates = await _settingsRepository.GetTransportsLicencePlateList();
        return truckLicencePlateArray.Concat(transportLicencePlates).Distinct().ToArray();
    }

    private async Task<string[]> PrepareGuestLicencePlates()
    {
        var licencePlate = await _settingsRepository.GetGuestLicencePlate();

        // A null or empty guest plate gives an empty array, and UpdateLocation then skips the
        // push.
        return string.IsNullOrEmpty(licencePlate) ? Array.Empty<string>() : new[] { licencePlate };
    }

    private async Task<string[]> PrepareServiceIdList()
    {
        var serviceIds = Array.Empty<string>();

        if (App.IsGuestLoginSession)
            serviceIds = await PrepareGuestServiceIds();
        else
            serviceIds = await PrepareServiceIds();
        return serviceIds;
    }

    private async Task<string[]> PrepareServiceIds()
    {
        var servicesList = await _settingsRepository.GetTransportsServiceIdList();
        // Duplicates are removed and the first occurrence of each ID keeps its order.
        return servicesList.Distinct().ToArray();
    }

    private async Task<string[]> PrepareGuestServiceIds()
    {
        var guestServiceId = await _settingsRepository.GetGuestServiceId();
        // This always yields one element, even when the stored guest service ID is null or empty.
        return new[] { guestServiceId };
    }
}
