/*
 * Sends trucker bonus activities and shows the points earned. Each ReceiveTruckerPoints method
 * skips support users and missing trucker IDs, builds a ZalnorioActivityRequest with an activity
 * key and usually a job, fills in auth token, language and start time from the settings
 * repository, and calls CreateActivity. On success it pushes BonusProgramToastPageModel modally
 * with a two-item array of activity key and rewards. Failed sends go through
 * RetryTruckerBonusActivity, which stores them in the settings repository, and
 * CreateTruckerBonusActivitiesInBackground later sends that stored queue while IsCreating holds.
 * Account linking and the proxy checks are separate helpers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using GalroVex.Mobile.App.DataAccess;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.BonusProgram;
using GalroVex.Mobile.App.Services;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Zalnorio;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;
using Newtonsoft.Json;
using Refit;

namespace GalroVex.Mobile.App.Helpers;

public static class BonusProgramHelpers
{
    // Resolved on each use from the running app's services (a restarted app has new ones).
    private static ISettingsRepository _settingsRepository =>
        App.ServiceProvider.GetService(typeof(ISettingsRepository)) as SettingsRepository;

    /// <summary>
    /// Same per-use lookup as the settings repository; the as-cast yields null if the registered
    /// service is not a ZalnorioTbsService.
    /// </summary>
    private static IZalnorioTbsService _zalnorioTbsService =>
        App.ServiceProvider.GetService(typeof(IZalnorioTbsService)) as ZalnorioTbsService;

    private static IZalnorioTrsService _zalnorioTrsService =>
        App.ServiceProvider.GetService(typeof(IZalnorioTrsService)) as ZalnorioTrsService;

    /// <summary>
    /// Evaluated once when the class is first used: iOS opens pages in the external browser, other
    /// platforms use the system-preferred mode.
    /// </summary>
    private static readonly BrowserLaunchMode _browserLaunchMode = DeviceInfo.Platform == DevicePlatform.iOS
        ? BrowserLaunchMode.External
        : BrowserLaunchMode.SystemPreferred;

    /// <summary>
    /// Loop flag for the background queue send. It is set true when sending starts and false when
    /// the queue is empty or a failure makes RetryTruckerBonusActivity return true. The setter is
    /// public, so other code can stop the loop.
    /// </summary>
    public static bool IsCreating { get; set; }

    /// <summary>
    /// Walks the cached transports overview and tries a GPS_ACTIVATION activity per transport. It
    /// stops at the first success (one toast) or at the first failure the retry helper claims. The
    /// last-rewarded date is stored afterwards in every case that reaches the end.
    /// </summary>
    public static async Task ReceiveTruckerPointsPushGpsPosition()
    {
        if (App.IsSupportUser)
        {
            return;
        }

        // CoreMethods is needed because the result is shown by pushing a page through it.
        if (string.IsNullOrEmpty(App.ZalnorioTruckerId) || App.BasePageModel.CoreMethods == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId))
        {
            return;
        }
        
        // Reads the repository's in-memory overview; no request is made here.
        var allLeistungen = (App.ServiceProvider.GetService(typeof(ITransportsOverviewRepository)) as TransportsOverviewRepository).TransportsOverview;
        var today = DateTime.Today;
        
        foreach (var leistung in allLeistungen)
        {
            string startDate = null;
            var vonTransMilestone = leistung.VonTransportMeilenstein;
            var planZeitVonDate = vonTransMilestone?.Meilenstein?.PlanZeitVon.Date;
            // Start and End are set only when the planned start falls on yesterday, today or
            // tomorrow. Example: a transport planned two days ahead keeps startDate null, and its
            // job is still sent with null dates.
            if (planZeitVonDate != null && (planZeitVonDate.Equals(today.AddDays(-1).Date) || planZeitVonDate.Equals(today.Date) || planZeitVonDate.Equals(today.AddDays(1).Date)))
            {
                // SpecifyKind relabels the local midnight as UTC without shifting it. The
                // formatted string therefore always ends in T00:00:00.000Z for that calendar day.
                var planZeitVonDatetimeUtc =
                    DateTime.SpecifyKind(planZeitVonDate.Value, DateTimeKind.Utc);
                startDate = planZeitVonDatetimeUtc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ",
                    CultureInfo.InvariantCulture);
            }

            var jobId = leistung.LeistungsId;
            // The same value is used for Start and End, and Distance is sent as 0.
            var activityJob = new ActivityJob
                { Id = jobId, Distance = 0, Start = startDate, End = startDate };

            var request = new ZalnorioActivityRequest
            {
                ActivityKey = ActivityKey.GPS_ACTIVATION.ToString(),
                TruckerId = App.ZalnorioTruckerId,
                Job = activityJob
            };

            request.AuthToken = await _settingsRepository.GetAuthToken();
            request.Language = await _settingsRepository.GetLanguageCode();
            request.StartDate = DateTime.Now;

            ZalnorioActivityRequest createRequest = request;
            ZalnorioActivityResponse createResponse = null;
            try
            {
                createResponse = await _zalnorioTbsService.CreateActivity(createRequest);
            }
            catch (Exception e)
            {
                // RetryTruckerBonusActivity returns false only for a Conflict, so a Conflict logs
                // and moves on to the next transport. A JSON parse failure or a stored failure
                // ends the whole loop.
                if (await RetryTruckerBonusActivity(createRequest, e)) break;
                Console.WriteLine("Error: " + e.Message);
                continue;
            }

            // The first successful transport ends the loop, so one call yields at most one GPS
            // toast.
            if (createResponse != null)
            {
                var data = new string[2];
                data[0] = createRequest.ActivityKey;
                data[1] = createResponse.Rewards.ToString();
                await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(
                            data, modal: true, animate: true);
                break;
            }
        }

        // Written after the loop even when the list was empty or every send failed. It is stored
        // as a UTC date without a time.
        await _settingsRepository.SetLastPushGpsPositionRewardedDate(DateTime.Now.ToUniversalTime().Date);
    }

    /// <summary>
    /// Same send-and-toast flow as the other activities, but the PROFILE_COMPLETION request carries
    /// no job.
    /// </summary>
    public static async Task ReceiveTruckerPointsProfileCompletion()
    {
        if (App.IsSupportUser)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId) || App.BasePageModel.CoreMethods == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId))
        {
            return;
        }

        var request = new ZalnorioActivityRequest
        {
            ActivityKey = ActivityKey.PROFILE_COMPLETION.ToString(), TruckerId = App.ZalnorioTruckerId
        };

        request.AuthToken = await _settingsRepository.GetAuthToken();
        request.Language = await _settingsRepository.GetLanguageCode();
        request.StartDate = DateTime.Now;

        ZalnorioActivityRequest createRequest = request;
        ZalnorioActivityResponse createResponse = null;
        try
        {
            createResponse = await _zalnorioTbsService.CreateActivity(createRequest);
        }
        catch (Exception e)
        {
            // On a Conflict the profile-specific retry helper shows an ACTIVITY_ALREADY_REWARDED
            // toast itself. Every failure path ends the method.
            if (await RetryCompleteProfileTruckerBonusActivity(createRequest, e)) return;
            Console.WriteLine("Error: " + e.Message);
            return;
        }

        if (createResponse == null)
        {
            return;
        }

        var data = new string[2];
        data[0] = createRequest.ActivityKey;
        data[1] = createResponse.Rewards.ToString();
        await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
            modal: true, animate: true);
    }

    /// <summary>
    /// Sends LOAD_SECURITY only when at least one milestone has load security marked as required.
    /// Otherwise it returns silently. TransportMeilensteine must be non-null for that first check.
    /// </summary>
    public static async Task ReceiveTruckerPointsTransportsLasiDocumentsUpload(
        LeistungStorylineResponse transportFullInfo)
    {
        if (App.IsSupportUser)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId))
        {
            return;
        }

        var data = new string[2];
        if (!transportFullInfo.TransportMeilensteine
                .Where(x => x.LoadSecurity != null && x.LoadSecurity.Required).Any())
        {
            return;
        }

        var startTransportMilestone = transportFullInfo.TransportMeilensteine?.FirstOrDefault();
        var endTransportMilestone = transportFullInfo.TransportMeilensteine?.LastOrDefault();
        
        // The job's distance and dates come from the Transports helpers, using the first and last
        // milestones as start and end.
        var distance = Transports.CalculateAirDistance(transportFullInfo);
        var start = Transports.CalculateStartDate(startTransportMilestone);
        var end = Transports.CalculateEndDate(endTransportMilestone);
        var jobId = transportFullInfo.LeistungsId;
        
        var activityJob = new ActivityJob { Id = jobId, Distance = distance, Start = start, End = end };

        var request = new ZalnorioActivityRequest
        {
            ActivityKey = ActivityKey.LOAD_SECURITY.ToString(), TruckerId = App.ZalnorioTruckerId, Job = activityJob
        };

        request.AuthToken = await _settingsRepository.GetAuthToken();
        request.Language = await _settingsRepository.GetLanguageCode();
        request.StartDate = DateTime.Now;

        ZalnorioActivityRequest createRequest = request;

        ZalnorioActivityResponse createResponse = null;
        try
        {
            createResponse = await _zalnorioTbsService.CreateActivity(createRequest);
        }
        catch (Exception e)
        {
            // For failures the retry helper does not claim, such as a Conflict, GeneralErrorRule
            // turns the response into a rule name. Known rules are shown in a toast with 0 points;
            // anything else goes to the general exception handler.
            if (await RetryTruckerBonusActivity(createRequest, e)) return;

            var exceptionMessage = await GeneralErrorRule(e);
            if (string.IsNullOrEmpty(exceptionMessage))
            {
                await App.BasePageModel.HandleException(e, true);
                return;
            }

            // Here data[0] carries the rule name instead of an activity key. After the toast,
            // createResponse is still null, so the null check below ends the method.
            data[0] = exceptionMessage;
            data[1] = "0";
            await Task.Delay(300);
            await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
                modal: true, animate: true);
        }

        if (createResponse == null)
        {
            return;
        }

        data[0] = createRequest.ActivityKey;
        data[1] = createResponse.Rewards.ToString();

        await Task.Delay(300);
        await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
            modal: true, animate: true);
    }

    /// <summary>
    /// Same flow as the load security upload, but DOC_UPLOAD is sent without checking any milestone
    /// requirement.
    /// </summary>
    public static async Task ReceiveTruckerPointsTransportsFreightDocumentsUpload(LeistungStorylineResponse transportFullInfo)
    {
        if (App.IsSupportUser)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId))
        {
            return;
        }

        var data = new string[2];

        var startTransportMilestone = transportFullInfo.TransportMeilensteine?.FirstOrDefault();
        var endTransportMilestone = transportFullInfo.TransportMeilensteine?.LastOrDefault();

        var distance = Transports.CalculateAirDistance(transportFullInfo);
        var start = Transports.CalculateStartDate(startTransportMilestone);
        var end = Transports.CalculateEndDate(endTransportMilestone);
        var jobId = transportFullInfo.LeistungsId;

        var activityJob = new ActivityJob { Id = jobId, Distance = distance, Start = start, End = end };

        var request = new ZalnorioActivityRequest
        {
            ActivityKey = ActivityKey.DOC_UPLOAD.ToString(),
            TruckerId = App.ZalnorioTruckerId,
            Job = activityJob
        };

        request.AuthToken = await _settingsRepository.GetAuthToken();
        request.Language = await _settingsRepository.GetLanguageCode();
        request.StartDate = DateTime.Now;

        ZalnorioActivityRequest createRequest = request;
        ZalnorioActivityResponse createResponse = null;
        try
        {
            createResponse = await _zalnorioTbsService.CreateActivity(createRequest);
        }
        catch (Exception e)
        {
            if (await RetryTruckerBonusActivity(createRequest, e)) return;

            var exceptionMessage = await GeneralErrorRule(e);
            if (string.IsNullOrEmpty(exceptionMessage))
            {
                await App.BasePageModel.HandleException(e, true);
                return;
            }

            data[0] = exceptionMessage;
            data[1] = "0";
            await Task.Delay(300);
            await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
                modal: true, animate: true);
        }

        if (createResponse == null)
        {
            return;
        }

        data[0] = createRequest.ActivityKey;
        data[1] = createResponse.Rewards.ToString();

        await Task.Delay(300);
        await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
            modal: true, animate: true);
    }

    /// <summary>
    /// Sends TRAILER_CHECK only when some milestone requires a trailer check. Otherwise it shows a
    /// TRAILERCHECK_NOT_REQUIRED toast with 0 points.
    /// </summary>
    public static async Task ReceiveTruckerPointsTransportsTrailerCheckDocumentsUpload(
        LeistungStorylineResponse transportFullInfo)
    {
        if (App.IsSupportUser)
        {
            return;
        }

        if (string.IsNullOrEmpty(App.ZalnorioTruckerId))
        {
            return;
        }

        var data = new string[2];

        if (!transportFullInfo.TransportMeilensteine
                .Where(x => x.TrailerCheck != null && x.TrailerCheck.Required).Any())
        {
            await Task.Delay(300);
            data[0] = "TRAILERCHECK_NOT_REQUIRED";
            data[1] = "0";
            await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
                modal: true, animate: true);
            return;
        }

        var startTransportMilestone = transportFullInfo.TransportMeilensteine?.FirstOrDefault();
        var endTransportMilestone = transportFullInfo.TransportMeilensteine?.LastOrDefault();

        var distance = Transports.CalculateAirDistance(transportFullInfo);
        var start = Transports.CalculateStartDate(startTransportMilestone);
        var end = Transports.CalculateEndDate(endTransportMilestone);
        var jobId = transportFullInfo.LeistungsId;

        var activityJob = new ActivityJob { Id = jobId, Distance = distance, Start = start, End = end };

        var request = new ZalnorioActivityRequest
        {
            ActivityKey = ActivityKey.TRAILER_CHECK.ToString(),
            TruckerId = App.ZalnorioTruckerId,
            Job = activityJob
        };

        request.AuthToken = await _settingsRepository.GetAuthToken();
        request.Language = await _settingsRepository.GetLanguageCode();
        request.StartDate = DateTime.Now;

        ZalnorioActivityRequest createRequest = request;
        ZalnorioActivityResponse createResponse = null;
        try
        {
            createResponse = await _zalnorioTbsService.CreateActivity(createRequest);
        }
        catch (Exception e)
        {
            if (await RetryTruckerBonusActivity(createRequest, e)) return;

            var exceptionMessage = await GeneralErrorRule(e);
            if (string.IsNullOrEmpty(exceptionMessage))
            {
                await App.BasePageModel.HandleException(e, true);
                return;
            }

            data[0] = exceptionMessage;
            data[1] = "0";
            await Task.Delay(300);
            await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
                modal: true, animate: true);
            // Unlike the two upload methods above, this catch returns directly after the toast.
            return;
        }

        if (createResponse == null)
        {
            return;
        }

        data[0] = createRequest.ActivityKey;
        data[1] = createResponse.Rewards.ToString();

        await Task.Delay(300);
        await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
            modal: true, animate: true);
    }

    /// <summary>
    /// Maps only an HTTP 409 Conflict from Refit whose body parses as TbsErrorResponse. Its Rule is
    /// checked by substring in a fixed order, and the first match is returned. Example: a rule
    /// containing both UniquePerJob and MonthlyLimitReached returns UniquePerJob. Any other case
    /// returns an empty string.
    /// </summary>
    public static async Task<string> GeneralErrorRule(Exception e)
    {
        if (e is ApiException { StatusCode: HttpStatusCode.Conflict } apiException)
        {
            var errorContent = await apiException.GetContentAsAsync<TbsErrorResponse>();
            if (errorContent != null)
            {
                var uniquePerJobError = TbsGeneralError.UniquePerJob.ToString();
                var uniquePerTruckerError = TbsGeneralError.UniquePerTrucker.ToString();
                var outOfValidIntervalError = TbsGeneralError.OutOfValidInterval.ToString();
                var monthlyLimitReached = TbsGeneralError.MonthlyLimitReached.ToString();

                // A missing rule violation or rule text counts as unknown and yields an empty
                // string.
                if (errorContent.RuleViolation?.Rule == null) return string.Empty;

                if (errorContent.RuleViolation.Rule.Contains(uniquePerJobError)) return uniquePerJobError;
                if (errorContent.RuleViolation.Rule.Contains(uniquePerTruckerError)) return uniquePerTruckerError;
                if (errorContent.RuleViolation.Rule.Contains(outOfValidIntervalError)) return outOfValidIntervalError;
                if (errorContent.RuleViolation.Rule.Contains(monthlyLimitReached)) return monthlyLimitReached;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Decides between registering a new bonus shop user and opening the login page. The check may
    /// fetch and store a trucker ID first, and a failure there goes to the general exception
    /// handler with no page opened.
    /// </summary>
    public static async Task CheckZalnorioAccountConnection()
    {
        var ltappUser = await _settingsRepository.GetUser();
        var shouldRegisterTruckerBonusShopUser = false;
        try
        {
            shouldRegisterTruckerBonusShopUser = await ShouldRegisterTruckerBonusShopUser(ltappUser);
        }
        catch (Exception exception)
        {
            await App.BasePageModel.HandleException(exception, true);
            return;
        }

        var zalnorioTruckerId = App.ZalnorioTruckerId;
        // Registration happens only when no trucker ID is known, even after asking the server.
        // Otherwise the login page opens with the known ID.
        if (string.IsNullOrEmpty(zalnorioTruckerId) && shouldRegisterTruckerBonusShopUser) 
            await RegisterTruckerBonusShopUser(ltappUser);
        else
            await NavigateTruckerBonusShopLogin(zalnorioTruckerId);
    }

    /// <summary>
    /// Sends the stored queue one request at a time until it is empty or a failure stops the loop.
    /// </summary>
    public static async Task CreateTruckerBonusActivitiesInBackground()
    {
        // Without internet access nothing is deleted or sent, and IsCreating keeps its current
        // value.
        if (Connectivity.NetworkAccess != NetworkAccess.Internet) return;

        // Activities started 48 hours ago or earlier are dropped before the loop reads the count;
        // newer ones, failed ones included, are sent again.
        await _settingsRepository.DeleteTruckerBonusActivities();
        
        IsCreating = true;
        while(IsCreating)
        {
            // The count is read again before every send, so the loop ends as soon as the queue is
            // empty.
            if (await _settingsRepository.GetTruckerBonusActivitiesCount() == 0)
            {
                IsCreating = false;
                break;
            }
            
            var request = await _settingsRepository.GetTruckerBonusActivity();
            // The stored request gets the current auth token before each send. Language and start
            // date stay as stored.
            request.AuthToken = await _settingsRepository.GetAuthToken();
            try
            {
                var createResponse = await _zalnorioTbsService.CreateActivity(request);
                var data = new string[2];
                data[0] = request.ActivityKey;
                data[1] = createResponse.Rewards.ToString();

                // Waits 120000 ms, two minutes, after each successful send before showing its
                // toast. The next queued send waits for this as well.
                await Task.Delay(120000);
                await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(data,
                    modal: true, animate: true);
            }
            catch (Exception e)
            {
                // A Conflict is not stored again here, so it leaves the queue. Other failures are
                // stored again and taken up on the next timer pass.
                if (await RetryTruckerBonusActivity(request, e)) IsCreating = false;
            }
        }
    }

    /// <summary>
    /// True when the status is 407 or the text 407 appears in the exception message or response
    /// content. Any other status gives false.
    /// </summary>
    public static bool IsProxyAuthenticationRequired(ApiException ex)
    {
        if (ex.StatusCode == HttpStatusCode.ProxyAuthenticationRequired ||
            ex.Message.Contains($"{(int)HttpStatusCode.ProxyAuthenticationRequired}") ||
            ex.Content.Contains($"{(int)HttpStatusCode.ProxyAuthenticationRequired}"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns a status code as an int rather than a bool: 407 only for ProtocolError or
    /// UnknownError with 407 in the message, otherwise 200.
    /// </summary>
    public static int GetAndroidProxyAuthenticationRequired(WebException ex)
    {
        var proxyAuthentication = false;
        if (ex.Status == WebExceptionStatus.ProtocolError || ex.Status == WebExceptionStatus.UnknownError)
            proxyAuthentication = ex.Message.Contains($"{(int)HttpStatusCode.ProxyAuthenticationRequired}");

        if (proxyAuthentication == false) return (int)HttpStatusCode.OK;

        return (int)HttpStatusCode.ProxyAuthenticationRequired;
    }

    /// <summary>
    /// Matches only on the message text shown below: 407 if it is present, otherwise 200.
    /// </summary>
    public static int GetIOSProxyAuthenticationRequired(HttpRequestException ex)
    {
        if (ex.Message.Contains("kCFErrorDomainCFNetwork error 311"))
            return (int)HttpStatusCode.ProxyAuthenticationRequired;
        return (int)HttpStatusCode.OK;
    }

    /// <summary>
    /// Side effect: whatever ID the server returns, including null or empty, overwrites
    /// App.ZalnorioTruckerId and the stored setting.
    /// </summary>
    private static async Task<bool> ShouldRegisterTruckerBonusShopUser(User ltappUser)
    {
        // A known ID means no registration is needed and no server call is made.
        if (!string.IsNullOrEmpty(App.ZalnorioTruckerId)) return false;

        var zalnorioTruckerIdRequest = new ZalnorioTruckerIdRequest
        {
            WurmId = ltappUser.Id,
            Language = await _settingsRepository.GetLanguageCode(),
            AuthToken = await _settingsRepository.GetAuthToken()
        };

        ZalnorioTruckerIdResponse response = await _zalnorioTrsService.GetZalnorioTruckerId(zalnorioTruckerIdRequest);

        App.ZalnorioTruckerId = response.ZalnorioTruckerId;
        await _settingsRepository.SetZalnorioTruckerId(App.ZalnorioTruckerId);

        if (string.IsNullOrEmpty(response.ZalnorioTruckerId))
            return true;
        return false;
    }

    /// <summary>
    /// Creates a fresh Guid token, sends it with the user's profile to be inserted, and then opens
    /// the registration page with the same token as its id parameter. If the insert fails, the
    /// exception handler runs and no browser opens.
    /// </summary>
    private static async Task RegisterTruckerBonusShopUser(User ltappUser)
    {
        var token = Guid.NewGuid();
        var language = await _settingsRepository.GetLanguageCode();
        var zalnorioUser = new LtAppUserRequest
        {
            Token = token,
            WurmId = ltappUser.Id,
            LtAppEmail = ltappUser.Email,
            Title = ltappUser.Title,
            FirstName = ltappUser.FirstName,
            LastName = ltappUser.LastName,
            PreferredLanguage = language,
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = language
        };

        try
        {
            await _zalnorioTrsService.InsertLtAppUserToZalnorioDatabase(zalnorioUser);
        }
        catch (Exception e)
        {
            await App.BasePageModel.HandleException(e, true);
            return;
        }
        
        // The base address is a fixed literal with the token appended as a query value.
        await Browser.OpenAsync(
            $"{"https://register.truckerbonus.zalnorio.io/user/autoconnect"}?id={token}",
            new BrowserLaunchOptions
            {
                LaunchMode = _browserLaunchMode, TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.FromRgb(0, 82, 158)
            });
    }

    private static async Task NavigateTruckerBonusShopLogin(string zalnorioTruckerId)
    {
        // The trucker ID is appended to the query by plain concatenation, without encoding.
        await Browser.OpenAsync("https://truckerbonus.zalnorio.io/Login/TruckerBonusShopLogin?zalnorioTruckerId=" + zalnorioTruckerId,
            new BrowserLaunchOptions
            {
                LaunchMode = _browserLaunchMode, TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.FromRgb(0, 82, 158)
            });
    }

    /// <summary>
    /// Returns whether the failure has been dealt with. JSON parse failures return true without
    /// storing. A Conflict returns false so the caller can handle it. Every other exception stores
    /// the request for the background queue and returns true.
    /// </summary>
    private static async Task<bool> RetryTruckerBonusActivity(ZalnorioActivityRequest request, Exception ex)
    {
        if (ex is JsonReaderException)
        {
            return true;
        }

        if (ex is ApiException { StatusCode: HttpStatusCode.Conflict })
        {
            return false;
        }

        await _settingsRepository.SetTruckerBonusActivity(request);

        return true;
    }

    /// <summary>
    /// Same outcomes as RetryTruckerBonusActivity, except that a Conflict also shows an
    /// ACTIVITY_ALREADY_REWARDED toast with 0 points before returning false.
    /// </summary>
    private static async Task<bool> RetryCompleteProfileTruckerBonusActivity(ZalnorioActivityRequest request, Exception ex)
    {
        if (ex is JsonReaderException)
        {
            return true;
        }

        if (ex is ApiException { StatusCode: HttpStatusCode.Conflict })
        {
            var data = new string[2];
            data[0] = "ACTIVITY_ALREADY_REWARDED";
            data[1] = "0";
            await App.BasePageModel.CoreMethods.PushPageModel<BonusProgramToastPageModel>(
                data, modal: true, animate: true);
            return false;
        }

        await _settingsRepository.SetTruckerBonusActivity(request);

        return true;
    }
}
