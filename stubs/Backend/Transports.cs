// Stand-in for the app's backend server: transports, milestones, documents, uploads, trailer checks, GPS, terminals.
using System.Globalization;
using System.Text;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.CustomerOrder;
using GalroVex.Shared.Models.Gps;
using GalroVex.Shared.Models.LasiAdmin;
using GalroVex.Shared.Models.LoadingTimes;
using GalroVex.Shared.Models.Search;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.TransportPlan;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Transports.PelraraFleet;
using Newtonsoft.Json;

namespace GalroVex.Backend;

public static partial class Program
{
    static void MapTransports(WebApplication app, BackendStore s)
    {
        Post<LeistungenSearchRequest>(app, s, "Transports/Search", Tok.User, (r, c) =>
        {
            var from = Day(r.VonDatum, c.Now.Date.AddDays(-30)); var to = Day(r.BisDatum, c.Now.Date.AddDays(14));
            return new LeistungenSearchResponse
            {
                HasMoreResults = false,
                Leistungen = Mine(c).Where(t => Start(t) is { } d && d >= from && d <= to).OrderBy(Start).Select(t => ToLeistung(t, c.Now)).ToArray()
            };
        });
        Post<AuthRequest>(app, s, "Transports/SearchMissingTimerange", Tok.Any, (r, c) =>
            Mine(c).Where(t => t.Story.TransportMeilensteine.Any(m => m.PlanZeit == null)).Select(t => new NamServiceResponse { ServiceId = t.Id, PositionNumber = t.Story.PositionsNummer }).ToArray());
        Post<LeistungenActionsRequest>(app, s, "Transports/GetLeistungenActions", Tok.User, (r, c) => new LeistungenActionsResponse
        {
            MandatoryActionsResponses = (r.LeistungsIds ?? Array.Empty<string>()).Select(id => Mine(c).FirstOrDefault(t => t.Id == id)).Where(t => t != null)
                .Select(t => new MandatoryActionsResponse { LeistungsId = t.Id, FutureTransport = Start(t) > c.Now.Date, MandatoryActions = Mandatory(t) }).ToArray()
        });
        foreach (var area in new[] { "Transports/GetStoryline", "Seltarel/GetTransportOrder" })
            Post<TransportOrderRequest>(app, s, area, Tok.Any, (r, c) => { var t = Own(c, r.OrderId); t.Story.IsFutureTransport = Start(t) > c.Now.Date; return t.Story; });
        foreach (var area in new[] { "Transports/GetFreightDocumentStatus", "Seltarel/GetFreightDocumentStatus" })
            Post<TransportOrderRequest>(app, s, area, Tok.Any, (r, c) => Freight(c, Own(c, r.OrderId)));
        foreach (var area in new[] { "Transports/AddEreignis", "Seltarel/PostMilestoneAction" })
            Post<ActionArtRequest>(app, s, area, Tok.Any, (r, c) => { AddEvent(c, r); return NoBody; }, write: true);
        Post<MilestoneMetaRequest>(app, s, "Transports/EditMeta", Tok.Any, EditMeta, write: true);
        Post<MilestoneMetaRequest>(app, s, "Seltarel/PutMilestoneMeta", Tok.Any, (r, c) => { EditMeta(r, c); return NoBody; }, write: true);

        Post<FrachtdokumenteRequest>(app, s, "Transports/SendFrachtdokumente", Tok.Any, (r, c) =>
        {
            var t = Own(c, r.OrderId);
            if (!UploadAllowed(t)) throw Fail.Bad("Freight documents cannot be sent in status " + t.Freight);
            if (r.FreightDocuments is not { Length: > 0 and <= 10 }) throw Fail.Bad("Send 1 to 10 freight documents");
            foreach (var d in r.FreightDocuments) Decode(d);
            t.Freight = t.Freight.EndsWith("_ORIGINAL") ? "NEU_ORIGINAL" : "NEU";
            Keep(c, "Frachtdokumente", t.Id, null, r);
            return Freight(c, t);
        }, write: true);
        Post<LoadSecurityRequest>(app, s, "Transports/SendLasiMeldung", Tok.Any, (r, c) =>
        {
            var t = Own(c, r.OrderId);
            Pictures(r.Pictures, true);
            var m = string.IsNullOrEmpty(r.MilestoneId) ? t.Story.TransportMeilensteine.FirstOrDefault(x => x.LoadSecurity?.Required == true) ?? t.Story.TransportMeilensteine[0] : Milestone(t, r.MilestoneId);
            m.LoadSecurity ??= new StoryLineLasi { LasiMerkmale = Array.Empty<LasiMerkmale>() };
            m.LoadSecurity.Required = false;
            m.LoadSecurity.Timestamp = ZoneNow(m);
            Keep(c, "Lasi", t.Id, m.TransportMeilensteinId.ToString(), r);
            return NoBody;
        }, write: true);
        Post<LoadSecurityRequest>(app, s, "Transports/SendWaschMeldung", Tok.Any, (r, c) => Report(c, "Wasch", r.OrderId, r.MilestoneId, r.Pictures, r), write: true);
        Post<SeltarelOptionalDocumentsRequest>(app, s, "Transports/SendOptionaleDokumenteMeldung", Tok.Any, (r, c) => Report(c, "OptionaleDokumente", r.OrderId, r.MilestoneId, r.Pictures, r), write: true);
        Post<SeltarelTrailerCheckDataRequest>(app, s, "Transports/UploadTrailercheck", Tok.Any, TrailerCheck, write: true);

        Post<LeistungsNoticeRequest>(app, s, "Transports/GetWrittenNotice", Tok.Any, (r, c) =>
        {
            var t = Own(c, r.LeistungsId); var hash = BackendStore.Hash(t.Notice); var read = hash != null && hash == t.NoticeReadHash;
            if (t.Notice == null) return NoBody; // no notice: an empty answer (the app reads null)
            return new LeistungsNoticeResponse { Notice = t.Notice, NoticeHash = hash, WasRead = read, ReadOn = read ? t.NoticeReadOn : null };
        });
        Post<LeistungsNoticeRequest>(app, s, "Transports/SetWrittenNoticeRead", Tok.Any, (r, c) =>
        {
            var t = Own(c, r.LeistungsId);
            if (t.Notice == null || r.NoticeHash != BackendStore.Hash(t.Notice)) throw Fail.Bad("NoticeHashMismatch");
            t.NoticeReadHash = r.NoticeHash; t.NoticeReadOn = c.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            return NoBody;
        });

        Post<LasiAdminFileDetailsRequest>(app, s, "LasiAdmin/GetLasiFilesByLanguageCode", Tok.Any, (r, c) =>
            s.LasiFiles.Where(f => r.LasiMerkmalIds?.Contains(f.MerkmalId) == true).Select(f => new LasiAdminFileDetailsResponse { Id = f.Id, WebKey = f.WebKey, FileId = f.FileId }).ToArray());
        Post<LasiAdminFileRequest>(app, s, "LasiAdmin/GetLasiFile", Tok.Any, (r, c) =>
            new LasiAdminFileResponse { LasiFileBase64 = Pdf((s.LasiFiles.FirstOrDefault(f => f.FileId == r.Id || f.Id == r.Id) ?? throw new Fail(404)).Title) });
        Post<TrailerDokumentInfoRequest>(app, s, "Trailerdokumente/GetTrailerDokumenteInfos", Tok.Any, (r, c) =>
        {
            var plate = GuestPlate(c, r.TrailerLicencePlate);
            return s.TrailerDocs.Where(d => BackendStore.Normalize(d.Plate) == plate).Select(d => new TrailerDokumentInfoResponse
            {
                Id = d.Id, TrailerLicensePlate = d.Plate, DocumentName = d.Name, FileType = d.FileType, DocumentType = d.Type, DocumentTypeTitle = d.TypeTitle,
                FileSize = (Convert.FromBase64String(DocData(d)).Length + 1023) / 1024 /* kB, as the app shows it */, UploadDate = s.Started.Date.AddDays(d.Days).AddHours(9)
            }).ToArray();
        });
        Post<TrailerDokumentFileRequest>(app, s, "Trailerdokumente/GetTrailerDokumentFile", Tok.Any, (r, c) =>
        {
            var d = s.TrailerDocs.FirstOrDefault(x => x.Id == r.DocumentId) ?? throw new Fail(404);
            GuestPlate(c, d.Plate);
            return new TrailerDokumentFileResponse { Content = DocData(d) };
        });
        Post<CheckInternalEquipmentRequest>(app, s, "PelraraFleet/CheckInternalEquipmentByLicensePlate", Tok.User, (r, c) =>
            BackendStore.Normalize(r.LicensePlate) is { Length: > 0 } p && s.InternalPlates.Any(x => BackendStore.Normalize(x) == p));
        Post<TerminalMilestoneRequest>(app, s, "TransportPlan/GetTerminalMilestones", Tok.Any, (r, c) =>
        {
            var t = Own(c, r.TransportId);
            return t.Bookings.FirstOrDefault(b => b.Key.ToString().Equals(r.TransportMilestoneId, StringComparison.OrdinalIgnoreCase)).Value ?? throw new Fail(404);
        });
        Post<CustomerOrderDtoRequest>(app, s, "CustomerOrder/GetCustomerOrder", Tok.Any, (r, c) =>
        {
            var known = Mine(c).SelectMany(t => t.Story.TransportMeilensteine).SelectMany(m => m.Aktionen).Any(a => a.KundenauftragsId == r.CustomerOrderId);
            var o = known ? s.CustomerOrders.FirstOrDefault(x => x.CustomerOrderId == r.CustomerOrderId) : null;
            if (o == null) throw new Fail(404);
            return new CustomerOrderDtoResponse { CustomerOrderId = o.CustomerOrderId, MilestoneId = r.TransportMilestoneId, CustomerReference = o.CustomerReference, MilestoneReference = o.MilestoneReference, Goods = o.Goods };
        });
        Post<LoadingTimeRequest>(app, s, "LoadingTimes/GetLoadingTimes", Tok.None, (r, c) =>
        {
            var p = s.LoadingPlaces.GetValueOrDefault((r.LoadingPointId ?? "").ToLowerInvariant()) ?? throw new Fail(404);
            var type = (r.LoadingPointType ?? "BENT").ToUpperInvariant();
            return new LoadingTimeResponse { DisplayText = p.Name, AverageStopTimeInMinutes = p.Avg,
                LoadingPoint = type is "BEL" or "BENT" ? Hours(c, p) : null, UnloadingPoint = type is "ENT" or "BENT" ? Hours(c, p) : null };
        });
        Post<TruckingOrderRequest>(app, s, "TruckingOrders/SearchWithUser", Tok.User, (r, c) =>
        {
            if (r.PartnerNumber is not { } pnr || !c.User.Partners.Contains(pnr)) throw Fail.Bad("PartnerNumber", ErrorType.PartnerNumber);
            var from = (r.LoadingDateFrom ?? c.Now.AddDays(-1)).Date; var to = (r.LoadingDateTo ?? c.Now.AddDays(2)).Date;
            return Mine(c).Where(t => t.Partner == pnr && Start(t) is { } d && d >= from && d <= to).OrderBy(Start).Select((t, i) => Trucking(c, t, i + 1)).ToArray();
        });
        Post<TruckingOrderDetailsRequest>(app, s, "TruckingOrders/SearchDetails", Tok.User, (r, c) =>
        {
            if (r.PartnerNumber is { } pnr && !c.User.Partners.Contains(pnr)) throw Fail.Bad("PartnerNumber", ErrorType.PartnerNumber);
            return Mine(c).Where(t => t.Story.TransportId == r.TransportOrderId).Select(t =>
            {
                var o = Trucking(c, t, 1); var cp = t.Story.ContactPartner;
                return new TruckingOrderDetailsResponse
                {
                    ServiceId = o.ServiceId, PartnerNumber = t.Partner, HasCargoDocuments = o.HasCargoDocuments, FrachtdokumentErforderlich = true, LicensePlate = o.LicensePlate,
                    TrailerLicensePlate = o.TrailerLicensePlate, IluCode = o.IluCode, LicensePlateShortCut = o.LicensePlateShortCut, TruckingOrderType = o.TruckingOrderType,
                    TruckingOrderTypeText = o.TruckingOrderTypeText, Positionnumber = o.Positionnumber, MinimalView = true, AddressFrom = o.AddressFrom, AddressTo = o.AddressTo,
                    Completed = t.Freight == "ARCHIVIERT",
                    ContactPartner = cp == null ? null : new TruckingContactPartner { TapVorname = cp.FirstName, TapNachname = cp.LastName, TapTelefonnummer = cp.Phone, TapEmail = cp.Email }
                };
            }).ToArray();
        });
        Post<GpsRequest>(app, s, "Gps/PushGpsPosition", Tok.None, (r, c) =>
        {
            var p = r.Position ?? throw Fail.Bad("Missing position");
            if (!Num(p.Latitude, out var lat) || !Num(p.Longitude, out var lon) || Math.Abs(lat) > 90 || Math.Abs(lon) > 180) throw Fail.Bad("Invalid coordinates");
            if (string.IsNullOrWhiteSpace(p.DeviceID)) throw Fail.Bad("Missing device id");
            if (!DateTimeOffset.TryParse(p.Time, CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) throw Fail.Bad("Invalid time");
            s.GpsPositions.Add(p);
            var plates = (p.LicencePlateList ?? Array.Empty<string>()).Append(p.Truck).Select(BackendStore.Normalize).Where(x => x != "").ToHashSet();
            foreach (var t in s.Transports)
                if (p.ServiceIdList?.Contains(t.Id) == true || Start(t) is { } d && Math.Abs((d - c.Now.Date).TotalDays) <= 1
                    && (plates.Contains(BackendStore.Normalize(t.Story.Trailer?.TrailerKennzeichen)) || plates.Contains(BackendStore.Normalize(t.Story.Zugmaschine?.ZugmaschinenKennzeichen))))
                    t.Story.TracingSignalEmpfangen = true;
            return true;
        });
    }

    // ---- helpers ----

    static IEnumerable<Transport> Mine(Ctx c) => c.Guest ? c.S.Transports.Where(t => t.Id == c.Session.LeistungsId) : c.S.Transports.Where(t => t.UserId == c.User.Id);

    static Transport Own(Ctx c, string id)
    {
        var t = c.S.Transport(id?.Trim()) ?? throw new Fail(404, new ErrorResponse { ErrorMessage = "Unknown transport " + id });
        if (c.Guest ? t.Id != c.Session.LeistungsId : t.UserId != c.User.Id)
            throw c.Guest ? new Fail(403) : new Fail(404, new ErrorResponse { ErrorMessage = "Unknown transport " + id });
        return t;
    }

    static TransportMeilensteine Milestone(Transport t, string id) =>
        t.Story.TransportMeilensteine.FirstOrDefault(m => m.TransportMeilensteinId.ToString().Equals(id?.Trim(), StringComparison.OrdinalIgnoreCase))
        ?? throw new Fail(404, new ErrorResponse { ErrorMessage = "Unknown milestone " + id });

    static DateTime? Start(Transport t) => t.Story.TransportMeilensteine.Select(m => m.PlanZeit?.PlanZeitVon.DateTime.Date).FirstOrDefault(d => d != null);

    static DateTime Day(string text, DateTime fallback) =>
        DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : fallback;

    static bool Num(string text, out double v) => double.TryParse((text ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v);

    static DateTimeOffset ZoneNow(TransportMeilensteine m) => TimeZoneInfo.ConvertTime(DateTimeOffset.Now, BackendStore.Zone(m.Zeitzone));

    static DateTimeOffset ParseLocal(string text, TransportMeilensteine m)
    {
        if (!DateTime.TryParseExact(text?.Trim(), new[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm:ss.fff" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var local))
            throw Fail.Bad("Invalid localDateTime " + text);
        return new DateTimeOffset(local, BackendStore.Zone(m.Zeitzone).GetUtcOffset(local));
    }

    static Leistungen ToLeistung(Transport t, DateTime now)
    {
        var ms = t.Story.TransportMeilensteine;
        Meilenstein M(TransportMeilensteine m) => new()
        {
            TransportMeilensteinId = m.TransportMeilensteinId.ToString(), PlanZeitVon = m.PlanZeit?.PlanZeitVon ?? default, PlanZeitBis = m.PlanZeit?.PlanZeitBis ?? default,
            Adresse = new Adressen { Laendercode = m.Adresse.LaenderCode, Plz = m.Adresse.Plz, Ort = m.Adresse.Ort, MnemotechnischesKuerzel = m.Adresse.MnemoKuerzel }
        };
        int Count(AktionsKategorien k) => ms.Count(m => m.AktionsKategorien.Contains(k));
        var start = ms.Select(m => m.PlanZeit?.PlanZeitVon).FirstOrDefault(d => d != null);
        return new Leistungen
        {
            TransportId = t.Story.TransportId, LeistungsId = t.Id, PositionsNummer = t.Story.PositionsNummer, Partner = (int)t.Partner, Zugmaschine = t.Story.Zugmaschine, Trailer = t.Story.Trailer,
            VonTransportMeilenstein = new VonTransportMeilenstein { AdditionalCount = Math.Max(0, Count(AktionsKategorien.BELADESTELLE) - 1), Meilenstein = M(ms[0]) },
            NachTransportMeilenstein = new NachTransportMeilenstein { AdditionalCount = Math.Max(0, Count(AktionsKategorien.ENTLADESTELLE) - 1), Meilenstein = M(ms[^1]) },
            LeistungArtInfo = t.Type, ContainsDepot = Count(AktionsKategorien.DEPOT) + Count(AktionsKategorien.MATERIALDEPOT) > 0,
            ContainsFatalValidationError = t.Story.ContainsFatalValidationError, IsFutureTransport = Start(t) > now.Date,
            ServiceStartDate = new ServiceStartDate { Date = start ?? default, Source = "PLANZEIT" }
        };
    }

    static string[] Mandatory(Transport t)
    {
        var ms = t.Story.TransportMeilensteine; var l = new List<string>();
        if (ms.Any(m => m.TrailerCheck?.Required == true)) l.Add("TRAILERCHECK");
        if (ms.Any(m => m.LoadSecurity?.Required == true)) l.Add("LOAD_SECURITY");
        if (ms.Any(m => m.Aktionen.Any(a => a.Timestamp == default && a.AktionsArt is "eintritt" or "abfahren"))) l.Add("ARRIVAL_DEPARTURE");
        var f = t.Freight ?? "";
        if (f.StartsWith("OFFEN")) l.Add("FREIGHT_DOCUMENT_OPEN");
        if (f.StartsWith("ABGELEHNT")) l.Add("FREIGHT_DOCUMENT_REJECTED");
        if (f.StartsWith("NEU")) l.Add("FREIGHT_DOCUMENT_IN_PROGRESS");
        return l.ToArray();
    }

    static bool UploadAllowed(Transport t) => t.Freight != null && (t.Freight.StartsWith("OFFEN") || t.Freight.StartsWith("ABGELEHNT"));

    static FreightDocumentStatusResponse Freight(Ctx c, Transport t) => new()
    {
        FrachtdokumentStatus = t.Freight ?? "UNDEFINIERT", FrachtdokumentStatusTitle = c.T("fd_" + (t.Freight ?? "UNDEFINIERT")), FrachtdokumenteUploadErlaubt = UploadAllowed(t),
        Wartegruende = Array.Empty<Wartegruende>(), Ablehngruende = t.Freight?.StartsWith("ABGELEHNT") == true ? t.Rejections : Array.Empty<Ablehngruende>()
    };

    static void AddEvent(Ctx c, ActionArtRequest r)
    {
        var t = Own(c, r.OrderId); var m = Milestone(t, r.MilestoneId);
        var a = m.Aktionen.FirstOrDefault(x => string.Equals(x.AktionsArt, r.ActionArt?.Trim(), StringComparison.OrdinalIgnoreCase)) ?? throw Fail.Bad("Unknown action " + r.ActionArt);
        if (a.Readonly) throw Fail.Bad("Action is read-only");
        var at = ParseLocal(r.LocalDateTime, m);
        if (at > DateTimeOffset.Now.AddMinutes(5)) throw Fail.Bad("The time lies in the future");
        if (at < DateTimeOffset.Now.AddDays(-31)) throw Fail.Bad("The time lies more than a month back");
        var before = m.Aktionen.TakeWhile(x => x != a).Where(x => x.Timestamp != default).Select(x => x.Timestamp).DefaultIfEmpty().Max();
        if (before != default && at < before) throw Fail.Bad("The time lies before the previous action");
        a.Timestamp = at;
        var all = m.Aktionen.All(x => x.Timestamp != default);
        m.Status = !all ? Status.IN_BEARBEITUNG : m.Aktionen[^1].AktionsArt.Equals("trailer abgeben", StringComparison.OrdinalIgnoreCase) ? Status.TRAILER_WARTET_AUF_PICKUP : Status.ERLEDIGT;
        if (all && m.Eta?.Details != null) m.Eta.Details.MetaEingabeErlaubt = false;
    }

    static object EditMeta(MilestoneMetaRequest r, Ctx c)
    {
        var t = Own(c, r.OrderId); var m = Milestone(t, r.MilestoneId);
        m.Eta ??= new Eta(); var d = m.Eta.Details ??= new Details { MetaEingabeErlaubt = m.Status != Status.ERLEDIGT };
        DateTimeOffset at = default;
        if (string.IsNullOrWhiteSpace(r.LocalDateTime))
        {
            d.MinEta = m.PlanZeit?.PlanZeitVon ?? default; d.MaxEta = m.PlanZeit?.PlanZeitBis ?? default; d.EtaType = EtaType.PETA; d.Status = EtaStatus.UNBEKANNT;
        }
        else
        {
            if (!d.MetaEingabeErlaubt) throw Fail.Bad("ETA entry is not allowed for this milestone");
            at = ParseLocal(r.LocalDateTime, m);
            if (at < DateTimeOffset.Now.AddMinutes(-5)) throw Fail.Bad("The ETA lies in the past");
            d.MinEta = d.MaxEta = at; d.EtaType = EtaType.META;
            d.Status = m.PlanZeit == null ? EtaStatus.UNBEKANNT : at > m.PlanZeit.PlanZeitBis ? EtaStatus.VERSPAETET : at < m.PlanZeit.PlanZeitVon ? EtaStatus.VERFRUEHT : EtaStatus.PUENKTLICH;
        }
        return new MilestoneMetaResponse { TransportMeilensteinId = m.TransportMeilensteinId.ToString(), MetaTimestamp = at, Status = m.Status.ToString(),
            TransportPlanGeplanteAnkunftVon = m.PlanZeit?.PlanZeitVon ?? default, TransportPlanGeplanteAnkunftBis = m.PlanZeit?.PlanZeitBis ?? default };
    }

    static object Report(Ctx c, string kind, string orderId, string milestoneId, SeltarelTrailerCheckPicture[] pictures, object request)
    {
        var t = Own(c, orderId);
        if (!string.IsNullOrEmpty(milestoneId)) Milestone(t, milestoneId);
        Pictures(pictures, true);
        Keep(c, kind, t.Id, milestoneId, request);
        return NoBody;
    }

    static object TrailerCheck(SeltarelTrailerCheckDataRequest r, Ctx c)
    {
        var res = r.SeltarelTrailerCheckResult ?? throw Fail.Bad("Missing trailer check result");
        var damage = res.Type == SeltarelCheckType.Damage;
        if (damage && res.DamageReport == null || !damage && res.OkReport == null) throw Fail.Bad("Missing trailer check report");
        Pictures(res.OkReport?.Pictures, false);
        foreach (var d in res.DamageReport?.DamageReports ?? Array.Empty<SeltarelTrailerCheckDamageReports>()) Pictures(d.Pictures, false);
        if (!c.Guest && r.TransportPartnerPnr != 0 && !c.User.Partners.Contains(r.TransportPartnerPnr)) throw Fail.Bad("PartnerNumber", ErrorType.PartnerNumber);
        var id = string.IsNullOrEmpty(r.LeistungId) ? r.OrderId : r.LeistungId;
        if (string.IsNullOrEmpty(id))
        {
            // A standalone check: only for internal equipment.
            if (c.Guest) throw new Fail(403);
            var plate = BackendStore.Normalize(r.TrailerLicensePlate);
            if (plate == "" || !c.S.InternalPlates.Any(x => BackendStore.Normalize(x) == plate)) throw Fail.Bad("Unknown trailer " + r.TrailerLicensePlate);
            Keep(c, "Trailercheck", null, null, r, r.TrailerLicensePlate);
            return NoBody;
        }
        var t = Own(c, id); var ms = t.Story.TransportMeilensteine;
        var m = ms.FirstOrDefault(x => x.TrailerCheck?.Required == true) ?? ms.FirstOrDefault(x => x.TrailerCheck == null) ?? ms[0];
        m.TrailerCheck = new StoryLineTrailerCheck { Required = false, Data = new StoryLineTrailerCheckData { Type = res.Type, ContinueTransport = !damage || res.DamageReport.ContinueTransport, Timestamp = ZoneNow(m) } };
        Keep(c, "Trailercheck", t.Id, m.TransportMeilensteinId.ToString(), r, r.TrailerLicensePlate ?? t.Story.Trailer?.TrailerKennzeichen);
        return NoBody;
    }

    static void Keep(Ctx c, string kind, string leistungsId, string milestoneId, object request, string plate = null) =>
        c.S.Uploads.Add(new StoredUpload { Kind = kind, LeistungsId = leistungsId, MilestoneId = milestoneId, Plate = plate, UserId = c.User?.Id ?? 0, Guest = c.Guest, At = c.Now, Request = request });

    static void Pictures(SeltarelTrailerCheckPicture[] pictures, bool required)
    {
        if (required && pictures is not { Length: > 0 }) throw Fail.Bad("At least one picture is required");
        foreach (var p in pictures ?? Array.Empty<SeltarelTrailerCheckPicture>()) Decode(p?.Data);
    }

    public static byte[] Decode(string base64)
    {
        var text = base64 ?? ""; var comma = text.IndexOf(";base64,", StringComparison.Ordinal);
        if (comma >= 0) text = text[(comma + 8)..];
        try
        {
            var bytes = Convert.FromBase64String(text);
            if (bytes.Length == 0 || bytes.Length > 15_000_000) throw Fail.Bad("File is empty or larger than 15 MB");
            return bytes;
        }
        catch (FormatException) { throw Fail.Bad("File is not valid base64"); }
    }

    static string GuestPlate(Ctx c, string plate)
    {
        var p = BackendStore.Normalize(plate);
        if (c.Guest && p != BackendStore.Normalize(c.S.Transport(c.Session.LeistungsId).Story.Trailer?.TrailerKennzeichen)) throw new Fail(403);
        return p;
    }

    static string DocData(TrailerDoc d) => d.Data ?? Pdf(d.Title ?? d.Name);

    /// <summary>A one-page PDF showing the text.</summary>
    public static string Pdf(string text)
    {
        var content = $"BT /F1 16 Tf 60 780 Td ({(text ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) Tj ET";
        var objects = new[] { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {Encoding.Latin1.GetByteCount(content)} >>\nstream\n{content}\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>" };
        var sb = new StringBuilder("%PDF-1.4\n"); var offsets = new List<int>();
        for (int i = 0; i < objects.Length; i++) { offsets.Add(sb.Length); sb.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); }
        var xref = sb.Length;
        sb.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        offsets.ForEach(o => sb.Append($"{o:D10} 00000 n \n"));
        sb.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Convert.ToBase64String(Encoding.Latin1.GetBytes(sb.ToString()));
    }

    /// <summary>Opening hours "1-5 06:00-18:00;6 07:00-12:00" (1 = Monday) as the app's week, with open-now state.</summary>
    static LoadingTimeLoadingPoint Hours(Ctx c, LoadingPlace p)
    {
        var week = new Dictionary<int, LoadingTime>();
        CultureInfo culture; try { culture = new CultureInfo(c.Lang.ToLowerInvariant()); } catch { culture = CultureInfo.InvariantCulture; }
        for (int d = 1; d <= 7; d++) week[d] = new LoadingTime { DayOfWeekDisplayName = culture.DateTimeFormat.GetDayName((DayOfWeek)(d % 7)) };
        foreach (var part in p.Hours.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var bits = part.Split(' '); var days = bits[0].Split('-').Select(int.Parse).ToArray(); var times = bits[1].Split('-');
            for (int d = days[0]; d <= days[^1]; d++) week[d].TimeSlots.Add(new LoadingTimeTimeSlot { Start = times[0], End = times[1] });
        }
        var now = TimeZoneInfo.ConvertTime(DateTime.Now, BackendStore.Zone(p.Zone));
        var today = week[now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek];
        var open = today.TimeSlots.FirstOrDefault(s => TimeSpan.Parse(s.Start) <= now.TimeOfDay && now.TimeOfDay < TimeSpan.Parse(s.End));
        return new LoadingTimeLoadingPoint
        {
            IsOpenNow = open != null, StatusDisplayText = open != null ? string.Format(c.T("srv_open_until"), open.End) : c.T("srv_closed"),
            LoadingTimes = new LoadingTimes { Monday = week[1], Tuesday = week[2], Wednesday = week[3], Thursday = week[4], Friday = week[5], Saturday = week[6], Sunday = week[7] }
        };
    }

    static TruckingOrderResponse Trucking(Ctx c, Transport t, int serial)
    {
        var ms = t.Story.TransportMeilensteine; var a = ms[0].Adresse; var b = ms[^1].Adresse; var u = c.S.User(t.UserId);
        return new TruckingOrderResponse
        {
            TruckingOrderType = t.Type, TruckingOrderTypeText = t.Type, SerialNumber = serial, DriverFirstname = t.Story.Zugmaschine?.Fahrer?.Vorname, DriverLastname = t.Story.Zugmaschine?.Fahrer?.Nachname,
            LicensePlate = t.Story.Zugmaschine?.ZugmaschinenKennzeichen, LicensePlateShortCut = t.Story.Zugmaschine?.TruckerKuerzel, ProgramDate = Start(t),
            AddressFrom = new TruckingOrderAddressFrom { Country = a.LaenderCode, ZipCode = a.Plz, City = a.Ort, CompanyName1 = ms[0].Unternehmen?.Name, MemoShortCut = a.MnemoKuerzel },
            AddressTo = new TruckingOrderAddressTo { Country = b.LaenderCode, ZipCode = b.Plz, City = b.Ort, CompanyName1 = ms[^1].Unternehmen?.Name, MemoShortCut = b.MnemoKuerzel },
            TrailerLicensePlate = t.Story.Trailer?.TrailerKennzeichen, IluCode = t.Story.Trailer?.IluCode, Positionnumber = t.Story.PositionsNummer, TransportOrderId = t.Story.TransportId,
            GpmPersonGuid = u?.Gpm, HasCargoDocuments = t.Freight is "NEU" or "ARCHIVIERT", ServiceId = BackendStore.IdFor("service/" + t.Id), Sorting = serial
        };
    }
}
