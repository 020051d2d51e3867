// Stand-in for the app's backend server: the in-memory state, loaded from seed.json (and translations.json) at start.
// Tests read and change it through BackendStore.Current (or Program.Store(app)).
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.CustomerOrder;
using GalroVex.Shared.Models.Gpm;
using GalroVex.Shared.Models.Gps;
using GalroVex.Shared.Models.HelpSupport;
using GalroVex.Shared.Models.Form;
using GalroVex.Shared.Models.Loads.Details;
using GalroVex.Shared.Models.Pois;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.TermsOfUse;
using GalroVex.Shared.Models.TransportPlan;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Videos;
using GalroVex.Shared.Models.Zalnorio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalroVex.Backend;

public class UserRec
{
    public long Id; public string Username, Password, Email, Title, FirstName, LastName, Company, Gpm, Trucker;
    public UserStatus Status; public string Rights; public bool Support, SupportWrite, TermsAccepted;
    public List<long> Partners = new(); public int SetId;
    [JsonIgnore] public List<string> OldPasswords = new();
    [JsonIgnore] public string AcceptedTerms;
    public UserRights RightsValue => Program.ParseRights(Rights);
    public User ToUser() => new() { Id = Id, Rights = RightsValue, Email = Email, Title = Title, FirstName = FirstName, LastName = LastName, Company = Company,
        Status = Status, Berechtigungsset = new Berechtigungsset { Id = SetId }, GpmPersonGuid = Gpm, ZalnorioTruckerId = Trucker ?? "" };
}

public class Session
{
    public string Token; public long UserId; public long? ActingUserId; public bool Guest, Support; public string LeistungsId, Hash;
    public DateTime Created, Expires;
    public long EffectiveUserId => ActingUserId ?? UserId;
}

public class GuestLink { public string Hash, LeistungsId, AccountId, GuestAccountId; public int ValidDays; public bool? SendTelematics; public DateTime Created, ValidUntil; }
public class EmailLink { public string Hash, Url; }
public class PendingEmail { public long UserId; public string NewEmail, Hash; }
public class Mail { public string To, Subject, Body; public DateTime At; }
public class StoredUpload { public string Kind, LeistungsId, MilestoneId, Plate; public long UserId; public bool Guest; public DateTime At; public object Request; }
public class BonusActivity { public string Id, Key, TruckerId, JobId; public int Rewards; public DateTime At; public ZalnorioActivityRequest Request; }
public class TrailerDoc { public long Id, Days; public string Plate, Name, FileType, Type, TypeTitle, Title, Data; }
public class LasiFile { public string MerkmalId, WebKey, Title; [JsonIgnore] public Guid Id, FileId; }
public class CountryRec : GalroVex.Shared.Models.Data.Country { public Dictionary<string, string> Names = new(); }
public class Relation { public long Id; public string From, ZipFrom, To, ZipTo; public Contact[] Contacts; }
public class SavedRoute { public long Id, UserId; public string From, ZipFrom, To, ZipTo; }
public class LoadingPlace { public string Hours, Name; public int Avg; public string Zone; }
public class Maintenance { public string Version = "31"; public DateTime? WarningStart, Start, End; }
public class Survey { public DateTime Start, End; public string Url; }

/// <summary>One transport (Leistung): the storyline the app reads, plus who owns it and its document state.</summary>
public class Transport
{
    public string Id => Story.LeistungsId;
    public long UserId, Partner; public string Type, Freight, Notice, NoticeReadHash, NoticeReadOn;
    public Ablehngruende[] Rejections = Array.Empty<Ablehngruende>();
    public LeistungStorylineResponse Story;
    public Dictionary<Guid, TerminalMilestoneResponse> Bookings = new();
}

public class BackendStore
{
    /// <summary>The store of the server started last (tests read what the backend stored here).</summary>
    public static BackendStore Current { get; set; }

    public DateTime Started = DateTime.Now;
    public List<UserRec> Users = new();
    public List<Partner> Partners = new();
    public Dictionary<string, Session> Sessions = new();
    public List<GuestLink> GuestLinks = new();
    public List<EmailLink> EmailLinks = new();
    public List<PendingEmail> PendingEmails = new();
    public List<Mail> Outbox = new();
    public List<Transport> Transports = new();
    public List<CustomerOrderDtoResponse> CustomerOrders = new();
    public List<LasiFile> LasiFiles = new();
    public List<TrailerDoc> TrailerDocs = new();
    public List<string> InternalPlates = new();
    public List<CountryRec> Countries = new();
    public List<Relation> Relations = new();
    public List<SavedRoute> SavedRoutes = new();
    public List<PointOfInterest> Pois = new();
    public Dictionary<string, Dictionary<string, string>> PoiCategories = new();
    public Dictionary<string, GpmPerson> GpmPersons = new();
    public Dictionary<string, List<Document>> GpmDocuments = new();
    public Dictionary<string, VideosResponse> Videos = new();
    public Dictionary<string, List<Video>> Training = new();
    public Survey Survey = new();
    public Dictionary<string, TermsOfUseContentResponse> Terms = new();
    public Dictionary<string, PrivacyPolicyResponse> Privacy = new();
    public Maintenance Maintenance = new();
    public string AppShareLink;
    public Dictionary<string, int> Rewards = new(); public int MonthlyLimit = 30;
    public Dictionary<string, Dictionary<string, string>> Translations = new();
    public Dictionary<string, LoadingPlace> LoadingPlaces = new();
    // What the app sent.
    public List<StoredUpload> Uploads = new();
    public List<Position> GpsPositions = new();
    public List<HelpSupportRequest> HelpRequests = new();
    public List<FeedbackRequest> Feedback = new();
    public List<BonusActivity> Activities = new();
    public List<LtAppUserRequest> BonusRegistrations = new();

    public UserRec User(long id) => Users.FirstOrDefault(u => u.Id == id);
    public Transport Transport(string id) => Transports.FirstOrDefault(t => t.Id == id || t.Story.TransportId == id);
    /// <summary>The terms version a user accepts: the English headline (change it and everyone must accept again).</summary>
    public string TermsVersion => Program.PerLang(Terms, "EN")?.Headline;
    public bool IsMaintenance(DateTime now) => Maintenance.Start <= now && now <= Maintenance.End;

    /// <summary>The bonus-shop "autoconnect" step: gives the registered user a trucker id.</summary>
    public string AutoConnect(Guid token)
    {
        var reg = BonusRegistrations.LastOrDefault(r => r.Token == token);
        var user = reg == null ? null : User(reg.WurmId);
        if (user == null) return null;
        if (string.IsNullOrEmpty(user.Trucker)) user.Trucker = "TB-" + (100000 + user.Id);
        return user.Trucker;
    }

    public static string Normalize(string plate) => Regex.Replace((plate ?? "").ToUpperInvariant(), "[^A-Z0-9]", "");
    public static Guid IdFor(string text) => new(MD5.HashData(Encoding.UTF8.GetBytes(text)));
    public static string Hash(string text) => text == null ? null : Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)))[..16].ToLowerInvariant();

    /// <summary>"DAYS HH:mm" relative to today, as local time of the zone.</summary>
    public static DateTimeOffset? At(string rel, string zone)
    {
        if (string.IsNullOrWhiteSpace(rel)) return null;
        var p = rel.Trim().Split(' ');
        var local = DateTime.SpecifyKind(DateTime.Today.AddDays(int.Parse(p[0])).Add(TimeSpan.Parse(p[1])), DateTimeKind.Unspecified);
        return new DateTimeOffset(local, Zone(zone).GetUtcOffset(local));
    }

    public static TimeZoneInfo Zone(string id)
    {
        try { return string.IsNullOrEmpty(id) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(id); }
        catch { return TimeZoneInfo.Local; }
    }

    public static BackendStore Load(string path = null)
    {
        path ??= new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(BackendStore).Assembly.Location) }
            .Select(d => Path.Combine(d ?? "", "seed.json")).FirstOrDefault(File.Exists)
            ?? throw new FileNotFoundException("seed.json not found beside the backend stand-in");
        var j = JObject.Parse(File.ReadAllText(path));
        T Get<T>(string key) => j[key] == null ? default : j[key].ToObject<T>();
        var s = new BackendStore();
        s.Users = Get<List<UserRec>>("users");
        s.Partners = Get<List<Partner>>("partners");
        var today = DateTime.Today;
        s.GuestLinks = Get<List<GuestLink>>("guestLinks");
        s.GuestLinks.ForEach(g => { g.Created = today.AddDays(-1); g.ValidUntil = today.AddDays(g.ValidDays + 1).AddSeconds(-1); });
        s.EmailLinks = Get<List<EmailLink>>("emailLinks");
        s.CustomerOrders = Get<List<CustomerOrderDtoResponse>>("customerOrders");
        s.LasiFiles = Get<List<LasiFile>>("lasiFiles");
        s.LasiFiles.ForEach(f => { f.Id = IdFor("lasi/" + f.MerkmalId); f.FileId = IdFor("lasifile/" + f.MerkmalId); });
        s.TrailerDocs = Get<List<TrailerDoc>>("trailerDocs");
        s.InternalPlates = Get<List<string>>("internalPlates");
        s.Countries = Get<List<CountryRec>>("countries");
        s.Relations = Get<List<Relation>>("relations");
        s.Pois = Get<List<PointOfInterest>>("pois");
        s.PoiCategories = Get<Dictionary<string, Dictionary<string, string>>>("poiCategories");
        foreach (var g in j["gpm"])
        {
            var person = g["person"].ToObject<GpmPerson>();
            s.GpmPersons[person.Id] = person;
            s.GpmDocuments[person.Id] = g["documents"].ToObject<List<Document>>();
        }
        s.Videos = Get<Dictionary<string, VideosResponse>>("videos");
        s.Training = Get<Dictionary<string, List<Video>>>("training");
        var sv = j["survey"];
        s.Survey = new Survey { Start = today.AddDays((int)sv["startDays"]), End = today.AddDays((int)sv["endDays"]).AddDays(1).AddSeconds(-1), Url = (string)sv["url"] };
        s.Terms = Get<Dictionary<string, TermsOfUseContentResponse>>("terms");
        s.Privacy = Get<Dictionary<string, PrivacyPolicyResponse>>("privacy");
        s.Users.ForEach(u => u.AcceptedTerms = u.TermsAccepted ? s.TermsVersion : null);
        var m = j["maintenance"];
        var start = today.AddDays((int)m["startDays"]).Add(TimeSpan.Parse((string)m["startTime"]));
        s.Maintenance = new Maintenance { Version = (string)m["version"], WarningStart = today.AddDays((int)m["warningDays"]), Start = start, End = start.AddHours((int)m["hours"]) };
        s.AppShareLink = (string)j["appShareLink"];
        s.Rewards = j["bonus"]["rewards"].ToObject<Dictionary<string, int>>();
        s.MonthlyLimit = (int)j["bonus"]["monthlyLimit"];
        s.Translations = Get<Dictionary<string, Dictionary<string, string>>>("translations");
        // UI texts the seed lacks come from translations.json beside seed.json; the seed's text wins.
        var more = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)) ?? "", "translations.json");
        if (File.Exists(more))
            foreach (var (lang, texts) in JObject.Parse(File.ReadAllText(more)).ToObject<Dictionary<string, Dictionary<string, string>>>())
                foreach (var (key, text) in texts) (s.Translations.TryGetValue(lang, out var d) ? d : s.Translations[lang] = new()).TryAdd(key, text);
        foreach (var t in j["transports"]) s.Transports.Add(s.BuildTransport(t));
        return s;
    }

    Transport BuildTransport(JToken t)
    {
        string id = (string)t["id"];
        var driver = ((string)t["driver"] ?? "").Split(' ', 2);
        var stops = new List<TransportMeilensteine>();
        var tr = new Transport { UserId = (long)t["user"], Partner = (long)t["partner"], Type = (string)t["type"], Freight = (string)t["freight"], Notice = (string)t["notice"] };
        if (t["rejections"] != null)
            tr.Rejections = t["rejections"].Select(r => new Ablehngruende { WebKey = (string)r["webKey"], WebKeyAblehngruendeTitle = (string)r["title"], IsOriginalErforderlich = (bool?)r["original"] ?? false,
                AblehnWartegruende = Array.Empty<AblehnWartegruende>() }).ToArray();
        int n = 0;
        foreach (var st in t["stops"])
        {
            n++;
            string zone = (string)st["tz"], order = (string)st["order"];
            var from = At((string)st["from"], zone); var to = At((string)st["to"], zone) ?? from;
            var done = ((string)st["done"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            var arts = ((string)st["actions"]).Split(',');
            // A stop may serve several customer orders ("KA-1,KA-2"): its loading/unloading actions take them in turn.
            var orders = order?.Split(','); var k = 0;
            var actions = arts.Select((a, i) =>
            {
                var ka = orders != null && (a == "beladen" || a == "entladen") ? orders[k++ % orders.Length] : null;
                return new Aktionen { AktionsArt = a, Timestamp = i < done.Length ? At(done[i], zone).Value : default, KundenauftragsId = ka,
                    KundenauftragsMeilensteinIds = ka != null ? new[] { ka + "-M" + n } : Array.Empty<string>() };
            }).ToArray();
            order = orders?[0];
            var addrId = IdFor($"{id}/address/{n}");
            var ms = new TransportMeilensteine
            {
                Id = n, TransportMeilensteinId = IdFor($"{id}/milestone/{n}"), Aktionen = actions,
                AktionsKategorien = new[] { Enum.Parse<AktionsKategorien>((string)st["cat"]) },
                Unternehmen = new Unternehmen { Name = (string)st["company"], Name1 = (string)st["company"] },
                Adresse = new Adresse { Id = addrId, LaenderCode = (string)st["cc"], Plz = (string)st["zip"], Ort = (string)st["city"], Strasse = (string)st["street"], Hausnummer = (string)st["no"],
                    MnemoKuerzel = ((string)st["city"])[..3].ToUpperInvariant(), Coordinate = new Coordinate { Latitude = (double)st["lat"], Longitude = (double)st["lon"] } },
                PlanZeit = from == null ? null : new PlanZeit { PlanZeitVon = from.Value, PlanZeitBis = to.Value },
                Zeitzone = zone,
            };
            ms.Status = actions.All(a => a.Timestamp != default) ? Status.ERLEDIGT : actions.Any(a => a.Timestamp != default) ? Status.IN_BEARBEITUNG : Status.OFFEN;
            ms.Eta = new Eta { Details = new Details { MinEta = from ?? default, MaxEta = to ?? default, EtaType = EtaType.PETA, Status = EtaStatus.UNBEKANNT, MetaEingabeErlaubt = ms.Status != Status.ERLEDIGT } };
            var tc = (string)st["tc"];
            if (tc == "req") ms.TrailerCheck = new StoryLineTrailerCheck { Required = true };
            if (tc == "ok") ms.TrailerCheck = new StoryLineTrailerCheck { Data = new StoryLineTrailerCheckData { Type = SeltarelCheckType.Ok, ContinueTransport = true, Timestamp = from ?? default } };
            if (st["lasi"] != null)
                ms.LoadSecurity = new StoryLineLasi { Required = true, LasiMerkmale = ((string)st["lasi"]).Split(',').Select(l => new LasiMerkmale { LasiMerkmalId = l,
                    KundenAuftragsMeilensteine = order == null ? Array.Empty<SeltarelKundenAuftragsMeilensteine>() : new[] { new SeltarelKundenAuftragsMeilensteine { KundenauftragsId = order, KundenauftragsMeilensteinId = order + "-M" + n } } }).ToArray() };
            if (st["hours"] != null) LoadingPlaces[addrId.ToString()] = new LoadingPlace { Hours = (string)st["hours"], Avg = (int)st["avg"], Name = (string)st["company"], Zone = zone };
            if (st["booking"] is JObject b)
                tr.Bookings[ms.TransportMeilensteinId] = new TerminalMilestoneResponse
                {
                    TransportMilestoneId = ms.TransportMeilensteinId.ToString(), TransportId = (string)t["transportId"], IntermodalType = (string)b["type"], TransportPartnerPnr = (int)tr.Partner,
                    PickupCode = (string)b["pickupCode"], TicketNumber = (string)b["ticketNumber"], IntermodalBookingStatus = "GEBUCHT", IntermodalStatus = "OFFEN", IntermodalCompanyName = (string)b["company"],
                    TrailerLicensePlate = (string)t["trailer"], TractorUnitLicensePlate = (string)t["tractor"], IluCode = (string)t["ilu"], FromCity = (string)b["from"], ToCity = (string)b["to"],
                    DepartureTime = Stamp(At((string)b["departure"], zone)), ArrivalTime = Stamp(At((string)b["arrival"], zone)), ClosingTime = Stamp(At((string)b["closing"], zone)), ProvidingTime = Stamp(At((string)b["providing"], zone))
                };
            stops.Add(ms);
        }
        var contact = t["contact"]?.ToObject<ContactPartner>();
        tr.Story = new LeistungStorylineResponse
        {
            LeistungsId = id, TransportId = (string)t["transportId"], PositionsNummer = (string)t["pos"], TransportMeilensteine = stops.ToArray(),
            LasiUploadErlaubt = stops.Any(s => s.LoadSecurity != null), WaschUploadErlaubt = true, OptionaleDokumenteUploadErlaubt = true,
            Zugmaschine = new Zugmaschine { ZugmaschinenKennzeichen = (string)t["tractor"], TruckerKuerzel = (string)t["short"], Fahrer = new Fahrer { Vorname = driver[0], Nachname = driver.Length > 1 ? driver[1] : "" } },
            Trailer = new Trailer { TrailerKennzeichen = (string)t["trailer"], IluCode = (string)t["ilu"] },
            Pnr = ((long)t["partner"]).ToString(), ContactPartner = contact, Neutralization = new GalroVex.Shared.Models.Transports.Neutralization { Required = false },
            VoluntaryTrailercheck = new VoluntaryTrailercheck { AllowedTrailerCheckTypes = new[] { "OK", "SCHADEN" } },
        };
        return tr;
    }

    public static string Stamp(DateTimeOffset? t) => t?.ToString("yyyy-MM-ddTHH:mm:sszzz");
}
