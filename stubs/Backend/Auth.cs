// Stand-in for the app's backend server: sign-in, support, guests, terms, languages, videos, maintenance, partners.
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Loads.Details;
using GalroVex.Shared.Models.Maintenance;
using GalroVex.Shared.Models.TermsOfUse;
using GalroVex.Shared.Models.Translation;
using GalroVex.Shared.Models.User;
using GalroVex.Shared.Models.Videos;
using GalroVex.Shared.Models.Zalnorio;
using GalroVex.Shared.Transports.Guest;

namespace GalroVex.Backend;

public static partial class Program
{
    static void MapAuth(WebApplication app, BackendStore s)
    {
        Post<LoginRequest>(app, s, "Authentication/Login", Tok.None, (r, c) =>
        {
            var u = s.Users.FirstOrDefault(x => string.Equals(x.Username, r.Username?.Trim(), StringComparison.OrdinalIgnoreCase)
                                              || string.Equals(x.Email, r.Username?.Trim(), StringComparison.OrdinalIgnoreCase));
            if (u == null || u.Password != r.Password || u.Status != UserStatus.Active)
                return new LoginResponse { AuthToken = "", Keycloak = false, Support = false, Message = c.T("bitte_ueberpruefen_zugangsdaten_schreibweise_gross") };
            var session = NewSession(s, c.Now, u.Id, u.Support);
            return new LoginResponse { AuthToken = session.Token, Keycloak = true, Support = u.Support, User = u.ToUser() };
        });
        Post<AuthRequest>(app, s, "Authentication/Logout", Tok.Any, (r, c) => { s.Sessions.Remove(c.Session.Token); return new LoginResponse(); }, always: true);
        Post<UsersRequest>(app, s, "Authentication/FindUsers", Tok.User, (r, c) =>
        {
            SupportOnly(c);
            var q = (r.SearchText ?? "").Trim();
            return s.Users.Where(u => !u.Support && (q == "" || $"{u.FirstName} {u.LastName} {u.Email} {u.Username} {u.Id}".Contains(q, StringComparison.OrdinalIgnoreCase)))
                .Take(r.MaxSize is > 0 ? r.MaxSize.Value : 50).Select(u => u.ToUser()).ToArray();
        });
        Post<SupportRequest>(app, s, "Authentication/SupportTool", Tok.User, (r, c) =>
        {
            SupportOnly(c);
            if (s.User(r.UserId) is not { Support: false }) throw new Fail(404);
            c.Session.ActingUserId = r.UserId;
            return s.User(c.Session.UserId).SupportWrite;
        });
        Post<GuestLoginRequest>(app, s, "GuestAuthentication/Login", Tok.None, (r, c) =>
        {
            var link = s.GuestLinks.FirstOrDefault(g => g.Hash == r.Hash);
            if (link == null || link.ValidUntil < c.Now || s.Transport(link.LeistungsId) == null)
                return new GuestLoginResponse { Keycloak = false, Message = c.T("tut_leid_link_leider_gueltig") };
            var session = NewSession(s, c.Now, 0, false);
            session.Guest = true; session.LeistungsId = link.LeistungsId; session.Hash = link.Hash;
            if (link.ValidUntil < session.Expires) session.Expires = link.ValidUntil;
            return new GuestLoginResponse { AuthToken = session.Token, Keycloak = true };
        });
        Post<GuestAccountRequest>(app, s, "Transports/GetGuestLeistung", Tok.Guest, (r, c) =>
        {
            var link = s.GuestLinks.First(g => g.Hash == c.Session.Hash);
            var t = s.Transport(link.LeistungsId);
            return new GalroVex.Shared.Models.Transports.Guest.GuestAccountResponse
            {
                GuestAccountId = link.GuestAccountId, AccountId = link.AccountId, PositionsNummer = t.Story.PositionsNummer, LeistungsId = t.Id, TransportId = t.Story.TransportId,
                AccessValidUntil = link.ValidUntil.ToString("yyyy-MM-ddTHH:mm:ss"), AccessCreatedOn = link.Created.ToString("yyyy-MM-ddTHH:mm:ss")
            };
        });
        Post<AuthRequest>(app, s, "Gps/GetGuestSendTelematicsStatus", Tok.Guest, (r, c) => s.GuestLinks.First(g => g.Hash == c.Session.Hash).SendTelematics);
        Post<GetUserByWurmIdRequest>(app, s, "User/GetUserByWurmId", Tok.User, (r, c) =>
        {
            if (!c.Session.Support && r.WurmId != c.User.Id) throw new Fail(403);
            return (s.User(r.WurmId) ?? throw new Fail(404)).ToUser();
        });
        Post<AuthRequest>(app, s, "Loads/GetPartners", Tok.User, (r, c) => s.Partners.Where(p => c.User.Partners.Contains(p.PartnerNumber ?? 0)).ToArray());

        // Terms of use and privacy: the headline is the version.
        Post<BaseRequest>(app, s, "TermsOfUse/GetContent", Tok.None, (r, c) => PerLang(s.Terms, c.Lang), always: true);
        Post<BaseRequest>(app, s, "PrivacyPolicy/GetContent", Tok.None, (r, c) => PerLang(s.Privacy, c.Lang), always: true);
        Post<AuthRequest>(app, s, "TermsOfUse/GetStatus", Tok.User, (r, c) => new TermsOfUseStatusResponse { Accepted = c.User.AcceptedTerms == s.TermsVersion });
        Post<TermsOfUseStatusRequest>(app, s, "TermsOfUse/SetStatus", Tok.User, (r, c) =>
        {
            c.User.AcceptedTerms = r.Accepted ? s.TermsVersion : null;
            return new TermsOfUseStatusResponse { Accepted = r.Accepted };
        });

        // Reference data that works before sign-in and during maintenance.
        Post<TbTranslationRequest>(app, s, "Language/GetTranslations", Tok.None, (r, c) =>
            (r.Keys ?? Array.Empty<string>()).Where(k => k != null).Distinct().ToDictionary(k => k, k => c.T(k)), always: true);
        Post<BaseRequest>(app, s, "Videos/GetVideoTutorials", Tok.None, (r, c) => PerLang(s.Videos, c.Lang) ?? new VideosResponse { LoginVideoList = new(), VideoTutorialsList = new() }, always: true);
        Post<BaseRequest>(app, s, "Videos/GetTrainingDocuments", Tok.None, (r, c) => new TrainingDocumentsResponse { TrainingDocumentsList = PerLang(s.Training, c.Lang) ?? new() }, always: true);
        Post<BaseRequest>(app, s, "Videos/GetAppSurvey", Tok.None, (r, c) =>
            new AppSurveyResponse { StartDate = s.Survey.Start, EndDate = s.Survey.End, Url = s.Survey.Url + "?lang=" + c.Lang.ToLowerInvariant(), IsActiveDateRange = s.Survey.Start <= c.Now && c.Now <= s.Survey.End }, always: true);
        Post<BaseRequest>(app, s, "Maintenance/GetState", Tok.None, (r, c) => new MaintenanceResponse
        {
            VersionNumber = s.Maintenance.Version, WarningStart = s.Maintenance.WarningStart, MaintenanceStart = s.Maintenance.Start, MaintenanceEnd = s.Maintenance.End, IsMaintenance = s.IsMaintenance(c.Now)
        }, always: true);
        Post<AuthRequest>(app, s, "AppStore/GetZalnorioAppShare", Tok.User, (r, c) => new AppStoreResponse { ZalnorioAppLink = s.AppShareLink });
    }

    static Session NewSession(BackendStore s, DateTime now, long userId, bool support)
    {
        var session = new Session { Token = Guid.NewGuid().ToString("N"), UserId = userId, Support = support, Created = now, Expires = now.AddHours(12) };
        s.Sessions[session.Token] = session;
        return session;
    }

    static void SupportOnly(Ctx c)
    {
        if (!c.Session.Support) throw new Fail(403);
    }
}
