/*
 * Declares refreshing transports, NAM services and mandatory actions, reading written notices and
 * marking them read by hash, a guest lookup, an IsPopulated flag and synchronous memory
 * invalidation.
 */
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Transports.Guest;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ITransportsOverviewService
{
    bool IsPopulated { get; }

    Task<Leistungen[]> RefreshTransportsOverview();

    Task<NamServiceResponse[]> RefreshNamServicesOverview();

    /// <summary>
    /// Takes the transports as input, so a caller can pass the array that RefreshTransportsOverview
    /// returned.
    /// </summary>
    Task RefreshMandatoryActionsOverview(Leistungen[] transports);

    Task<LeistungsNoticeResponse> GetWrittenNotice(string leistungsId);

    Task SetWrittenNoticeRead(string leistungsId, string noticeHash);

    Task<GuestAccountResponse> GetGuestLeistung();

    void InvalidateTransportsMemory();
}
