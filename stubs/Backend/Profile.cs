// Stand-in for the app's backend server: driver profile (GPM), route contacts, countries, POIs, bonus programme, help and feedback.
using System.Globalization;
using System.Text.RegularExpressions;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Contact;
using GalroVex.Shared.Models.Data;
using GalroVex.Shared.Models.Form;
using GalroVex.Shared.Models.Gpm;
using GalroVex.Shared.Models.HelpSupport;
using GalroVex.Shared.Models.Pois;
using GalroVex.Shared.Models.Zalnorio;

namespace GalroVex.Backend;

public static partial class Program
{
    static void MapProfile(WebApplication app, BackendStore s)
    {
        Post<GpmUserDocumentsGetRequest>(app, s, "Gpm/GetGpmUserDocuments", Tok.User, (r, c) =>
            new GpmUserDocumentsResponse { StatusCode = "OK", Messages = new(), Documents = s.GpmDocuments[Person(c, r.PersonId).Id] });
        Post<GpmUserDocumentsPostRequest>(app, s, "Gpm/PostGpmDocument", Tok.User, (r, c) =>
        {
            var person = Person(c, string.IsNullOrEmpty(r.PersonReference) ? c.User.Gpm : r.PersonReference);
            var d = r.NewDocument ?? throw Fail.Bad("Missing document");
            if (!Enum.TryParse<DocumentType>(d.Type, out _)) throw Fail.Bad("Unknown document type " + d.Type);
            if (string.IsNullOrWhiteSpace(d.DocumentNbr)) throw Fail.Bad("Missing document number");
            Decode(r.DokumentFile);
            var docs = s.GpmDocuments[person.Id];
            docs.RemoveAll(x => x.Type == d.Type);
            docs.Add(new Document { Id = Guid.NewGuid().ToString(), Version = 1, ArchivId = "AR-" + c.Now.Ticks, Type = d.Type, DocumentNbr = d.DocumentNbr.Trim(), IssuedOnDate = d.IssuedOnDate,
                ExpiryDate = d.ExpiryDate, UserChangeInfo = new ChangeInfo { ChangeUser = c.User.Email, ChangeTime = c.Now.ToString("yyyy-MM-ddTHH:mm:ss") } });
            Keep(c, "GpmDocument", null, null, r);
            return NoBody;
        }, write: true);
        Post<GpmUserDetailsGetRequest>(app, s, "Gpm/GetGpmUserDetails", Tok.User, (r, c) => new GpmUserDetailsResponse { Messages = new(), Person = Person(c, r.PersonId) });
        Post<GpmUserDetailsPutRequest>(app, s, "Gpm/PutGpmUserDetails", Tok.User, (r, c) =>
        {
            var p = r.Person ?? throw Fail.Bad("Missing person");
            var person = Person(c, p.Id);
            if (!string.IsNullOrEmpty(p.Version) && p.Version != person.Version) throw Fail.Bad("The person was changed meanwhile (version " + person.Version + ")");
            if (!string.IsNullOrEmpty(p.BirthDate) && !DateTime.TryParseExact(p.BirthDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) throw Fail.Bad("Invalid birth date");
            if (string.IsNullOrWhiteSpace(p.FirstName) || string.IsNullOrWhiteSpace(p.LastName)) throw Fail.Bad("First and last name are required");
            (person.Title, person.Gender, person.FirstName, person.LastName, person.Suffix) = (p.Title, p.Gender, p.FirstName.Trim(), p.LastName.Trim(), p.Suffix);
            (person.BirthDate, person.BirthPlace, person.BirthCountry, person.Nationality, person.Language, person.Note) = (p.BirthDate, p.BirthPlace, p.BirthCountry, p.Nationality, p.Language ?? person.Language, p.Note);
            person.Version = ((int.TryParse(person.Version, out var v) ? v : 0) + 1).ToString();
            person.UserChangeInfo = new ChangeInfo { ChangeUser = c.User.Email, ChangeTime = c.Now.ToString("yyyy-MM-ddTHH:mm:ss") };
            (c.User.Title, c.User.FirstName, c.User.LastName) = (person.Title ?? c.User.Title, person.FirstName, person.LastName);
            return NoBody;
        }, write: true);
        Post<GpmChangePasswordRequest>(app, s, "Gpm/ChangePassword", Tok.User, (r, c) =>
        {
            var u = c.User;
            if (r.Password != u.Password) throw Fail.Bad(nameof(SelfServiceActiveDirectoryOperationStatus.PasswordMismatchError));
            if (r.NewPassword == u.Password || u.OldPasswords.Contains(r.NewPassword)) throw Fail.Bad(nameof(SelfServiceActiveDirectoryOperationStatus.PasswordHistoryError));
            if (r.NewPassword is not { Length: >= 8 } np || !np.Any(char.IsUpper) || !np.Any(char.IsLower) || !np.Any(char.IsDigit)) throw Fail.Bad(nameof(SelfServiceActiveDirectoryOperationStatus.GeneralError));
            u.OldPasswords.Add(u.Password); u.Password = r.NewPassword;
            return NoBody;
        }, write: true);
        Post<GpmChangeEmailRequest>(app, s, "Gpm/ChangeEmail", Tok.User, (r, c) =>
        {
            var u = c.User; var mail = r.NewEmail?.Trim();
            if (r.Password != u.Password) throw Fail.Bad(nameof(ChangeEmailActiveDirectoryOperationStatus.PasswordIncorrect));
            if (mail == null || !Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$") || s.Users.Any(x => string.Equals(x.Email, mail, StringComparison.OrdinalIgnoreCase) || string.Equals(x.Username, mail, StringComparison.OrdinalIgnoreCase))
                || s.PendingEmails.Any(x => x.UserId != u.Id && string.Equals(x.NewEmail, mail, StringComparison.OrdinalIgnoreCase)))
                throw Fail.Bad(nameof(ChangeEmailActiveDirectoryOperationStatus.EmailAddressNotAvailable));
            s.PendingEmails.RemoveAll(x => x.UserId == u.Id);
            var pending = new PendingEmail { UserId = u.Id, NewEmail = mail };
            s.PendingEmails.Add(pending);
            ConfirmMail(c, pending);
            return NoBody;
        }, write: true);
        Post<AuthRequest>(app, s, "Gpm/ChangeEmailResend", Tok.User, (r, c) =>
        {
            ConfirmMail(c, s.PendingEmails.FirstOrDefault(x => x.UserId == c.User.Id) ?? throw Fail.Bad("No e-mail change is pending"));
            return NoBody;
        });
        Post<AuthRequest>(app, s, "Gpm/ChangeEmailGetNewEmail", Tok.User, (r, c) => new GpmChangeEmailGetNewEmailResponse { NewEmail = s.PendingEmails.FirstOrDefault(x => x.UserId == c.User.Id)?.NewEmail });
        Post<GpmChangeEmailSuccessRequest>(app, s, "Gpm/ChangeEmailSuccess", Tok.None, (r, c) =>
        {
            var pending = s.PendingEmails.FirstOrDefault(x => x.Hash == r.Hash);
            if (pending == null) return new GpmChangeEmailSuccessResponse { IsEmailTokenValid = false, Url = s.EmailLinks.FirstOrDefault(x => x.Hash == r.Hash)?.Url };
            var u = s.User(pending.UserId);
            if (string.Equals(u.Username, u.Email, StringComparison.OrdinalIgnoreCase)) u.Username = pending.NewEmail;
            u.Email = pending.NewEmail;
            s.PendingEmails.Remove(pending);
            return new GpmChangeEmailSuccessResponse { IsEmailTokenValid = true, NewEmail = u.Email, Url = "https://portal.example/" + c.Lang.ToLowerInvariant() + "/public/email-confirmed" };
        });

        Post<ContactRequest>(app, s, "Contacts/GetRelationContacts", Tok.User, (r, c) =>
        {
            Route(r);
            var found = Relations(s, r.CountryCodeFrom, r.ZipCodeFrom, r.CountryCodeTo, r.ZipCodeTo);
            return found.Count == 0 ? Array.Empty<RelationContacts>() : new[] { new RelationContacts { CountryFrom = r.CountryCodeFrom, ZipCodeFrom = r.ZipCodeFrom, CountryTo = r.CountryCodeTo,
                ZipCodeTo = r.ZipCodeTo, RelationId = found[0].Id, Contacts = found.SelectMany(x => x.Contacts).ToArray() } };
        });
        Post<AuthRequest>(app, s, "Contacts/GetUserRelationContacts", Tok.User, (r, c) => s.SavedRoutes.Where(x => x.UserId == c.User.Id).Select(x => new UserRelationContacts
        {
            UserId = x.UserId, RelationContactsId = x.Id, CountryFrom = x.From, ZipCodeFrom = x.ZipFrom, CountryTo = x.To, ZipCodeTo = x.ZipTo,
            Contacts = Relations(s, x.From, x.ZipFrom, x.To, x.ZipTo).SelectMany(y => y.Contacts).ToArray()
        }).ToArray());
        Post<ContactRequest>(app, s, "Contacts/SetUserRelationContacts", Tok.User, (r, c) =>
        {
            Route(r);
            var same = s.SavedRoutes.FirstOrDefault(x => x.UserId == c.User.Id && x.From == r.CountryCodeFrom && x.ZipFrom == r.ZipCodeFrom && x.To == r.CountryCodeTo && x.ZipTo == r.ZipCodeTo);
            if (same != null) return (long?)same.Id;
            var route = new SavedRoute { Id = s.SavedRoutes.Select(x => x.Id).DefaultIfEmpty(9000).Max() + 1, UserId = c.User.Id, From = r.CountryCodeFrom, ZipFrom = r.ZipCodeFrom, To = r.CountryCodeTo, ZipTo = r.ZipCodeTo };
            s.SavedRoutes.Add(route);
            return (long?)route.Id;
        });
        Post<RelationContactsRequest>(app, s, "Contacts/DeleteUserRelationContacts", Tok.User, (r, c) =>
            s.SavedRoutes.RemoveAll(x => x.Id == r.RelationContactsId && x.UserId == c.User.Id) > 0 ? NoBody : throw new Fail(404));
        Post<AuthRequest>(app, s, "Data/GetCountries", Tok.User, (r, c) => s.Countries.Select(x => new Country
        {
            CountryLkwCode = x.CountryLkwCode, CountryIsoCode = x.CountryIsoCode, NativeName = PerLang(x.Names, c.Lang), PhoneCode = x.PhoneCode, ZipCodeRequired = x.ZipCodeRequired, ZipCodeMinLength = x.ZipCodeMinLength
        }).OrderBy(x => x.NativeName).ToArray());

        Post<PoisRequest>(app, s, "RalraliaPois/GetPoiListAt", Tok.None, (r, c) =>
        {
            var radius = r.Radius is > 0 ? r.Radius.Value : 75;
            var pois = s.Pois.Select(p => (p, km: Km(r.Latitude, r.Longitude, p.Latitude, p.Longitude))).Where(x => x.km <= radius).OrderBy(x => x.km)
                .Select(x => new PointOfInterest { Id = x.p.Id, Name = x.p.Name, Address = x.p.Address, ZipCode = x.p.ZipCode, City = x.p.City, Country = x.p.Country, Latitude = x.p.Latitude,
                    Longitude = x.p.Longitude, Type = x.p.Type, AirDistance = Math.Round(x.km, 1) }).ToArray();
            return new PoisResponse { Radius = radius, PoisClusteringRadius = 500, Pois = pois };
        });
        Post<AuthRequest>(app, s, "RalraliaPois/GetPoiCategories", Tok.None, (r, c) => PerLang(s.PoiCategories, c.Lang));

        Post<ZalnorioActivityRequest>(app, s, "ZalnorioTbs/CreateActivity", Tok.User, CreateActivity, write: true);
        Post<LtAppUserRequest>(app, s, "ZalnorioTrs/InsertLtAppUserToZalnorioDatabase", Tok.User, (r, c) =>
        {
            if (r.WurmId != c.User.Id) throw new Fail(403);
            if (r.Token == Guid.Empty) throw Fail.Bad("Missing registration token");
            s.BonusRegistrations.Add(r);
            return NoBody;
        });
        Post<ZalnorioTruckerIdRequest>(app, s, "ZalnorioTrs/GetZalnorioTruckerId", Tok.User, (r, c) =>
            r.WurmId == c.User.Id ? new ZalnorioTruckerIdResponse { ZalnorioTruckerId = c.User.Trucker ?? "" } : throw new Fail(403));
        // The bonus shop's registration page (another site) calls this "autoconnect" step; here it is reachable for tests and by hand.
        app.MapGet("/user/autoconnect", (string id) => { lock (s) return Guid.TryParse(id, out var g) && s.AutoConnect(g) is { } t ? Results.Text("Connected: " + t) : Results.NotFound(); });

        Post<HelpSupportRequest>(app, s, "HelpSupport/SubmitHelpSupportRequest", Tok.User, (r, c) =>
        {
            if (string.IsNullOrWhiteSpace(r.Topic) || string.IsNullOrWhiteSpace(r.Category) || string.IsNullOrWhiteSpace(r.Comment)) throw Fail.Bad("Topic, category and message are required");
            if (r.PartnerNumber != 0 && !c.User.Partners.Contains(r.PartnerNumber)) throw Fail.Bad("PartnerNumber", ErrorType.PartnerNumber);
            s.HelpRequests.Add(r);
            return NoBody;
        }, write: true);
        Post<FeedbackRequest>(app, s, "Forms/SendFeedback", Tok.User, (r, c) =>
        {
            if (!Enum.IsDefined(r.Score)) throw Fail.Bad("Invalid score");
            s.Feedback.Add(r);
            return NoBody;
        }, write: true);
    }

    static GpmPerson Person(Ctx c, string personId)
    {
        if (string.IsNullOrEmpty(c.User.Gpm) || !string.Equals(personId, c.User.Gpm, StringComparison.OrdinalIgnoreCase)) throw new Fail(403);
        return c.S.GpmPersons.GetValueOrDefault(c.User.Gpm) ?? throw new Fail(404);
    }

    static void ConfirmMail(Ctx c, PendingEmail p)
    {
        p.Hash = Guid.NewGuid().ToString("N");
        var mail = new Mail { To = p.NewEmail, At = c.Now, Subject = "Please confirm your new e-mail address",
            Body = "https://secure.freight-portal.example/en/public/HashLandingpage?hash=" + p.Hash };
        c.S.Outbox.Add(mail);
        // The mail box: each mail sent is printed on the console.
        Console.WriteLine($"[mail] {mail.At:yyyy-MM-dd HH:mm} to {mail.To}\nSubject: {mail.Subject}\n\n{mail.Body}\n");
    }

    static void Route(ContactRequest r)
    {
        if (string.IsNullOrWhiteSpace(r.CountryCodeFrom) || string.IsNullOrWhiteSpace(r.CountryCodeTo)) throw Fail.Bad("Both countries are required", ErrorType.ZipOrCity);
    }

    static List<Relation> Relations(BackendStore s, string from, string zipFrom, string to, string zipTo) => s.Relations
        .Where(x => string.Equals(x.From, from?.Trim(), StringComparison.OrdinalIgnoreCase) && string.Equals(x.To, to?.Trim(), StringComparison.OrdinalIgnoreCase)
                    && (zipFrom ?? "").Trim().StartsWith(x.ZipFrom ?? "") && (zipTo ?? "").Trim().StartsWith(x.ZipTo ?? ""))
        .OrderByDescending(x => (x.ZipFrom ?? "").Length + (x.ZipTo ?? "").Length).ToList();

    static double Km(double lat1, double lon1, double lat2, double lon2)
    {
        double R(double d) => d * Math.PI / 180;
        var a = Math.Pow(Math.Sin(R(lat2 - lat1) / 2), 2) + Math.Cos(R(lat1)) * Math.Cos(R(lat2)) * Math.Pow(Math.Sin(R(lon2 - lon1) / 2), 2);
        return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
    }

    /// <summary>Bonus activity: the rules the app maps from a 409 (UniquePerTrucker, UniquePerJob, OutOfValidInterval, MonthlyLimitReached).</summary>
    static object CreateActivity(ZalnorioActivityRequest r, Ctx c)
    {
        var u = c.User;
        if (string.IsNullOrEmpty(u.Trucker) || r.TruckerId != u.Trucker) throw Fail.Bad("The trucker id does not belong to this user");
        if (!Enum.TryParse<ActivityKey>(r.ActivityKey, true, out var key)) throw Fail.Bad("Unknown activity key " + r.ActivityKey);
        var retry = int.TryParse(c.Http.Request.Headers["X-Retry-Number"], out var h) ? h : r.RetryNumber;
        var perTrucker = key is ActivityKey.PROFILE_COMPLETION or ActivityKey.WELCOME;
        var jobId = perTrucker ? null : r.Job?.Id;
        if (!perTrucker && string.IsNullOrEmpty(jobId)) throw Fail.Bad("A job id is required for " + key);
        var same = c.S.Activities.FirstOrDefault(a => a.TruckerId == u.Trucker && a.Key == key.ToString() && a.JobId == jobId);
        if (same != null)
        {
            if (retry > 0) return Answer(same);
            throw Rule(key, perTrucker ? TbsGeneralError.UniquePerTrucker : TbsGeneralError.UniquePerJob);
        }
        if (!perTrucker && DateTimeOffset.TryParse(r.Job.Start, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var start)
            && Math.Abs((start.UtcDateTime.Date - c.Now.Date).TotalDays) > 1)
            throw Rule(key, TbsGeneralError.OutOfValidInterval);
        if (c.S.Activities.Count(a => a.TruckerId == u.Trucker && a.At.Year == c.Now.Year && a.At.Month == c.Now.Month) >= c.S.MonthlyLimit)
            throw Rule(key, TbsGeneralError.MonthlyLimitReached);
        var act = new BonusActivity { Id = "ACT-" + (c.S.Activities.Count + 1).ToString("D5"), Key = key.ToString(), TruckerId = u.Trucker, JobId = jobId, At = c.Now, Rewards = c.S.Rewards.GetValueOrDefault(key.ToString()), Request = r };
        c.S.Activities.Add(act);
        return Answer(act);
    }

    static ZalnorioActivityResponse Answer(BonusActivity a) => new() { ActivityId = a.Id, ActivityKey = a.Key, Timestamp = a.At.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"), Rewards = a.Rewards };

    static Fail Rule(ActivityKey key, TbsGeneralError rule) => new(409, new TbsErrorResponse
    {
        Type = "https://bonus.portal.example/problems/rule-violation", Title = "Rule violation", Status = 409, Detail = $"Activity {key} was not rewarded: {rule}", Instance = "/activities",
        RuleViolation = new RuleViolation { Rule = rule.ToString(), Detail = $"{key} violates {rule}" }
    });
}
