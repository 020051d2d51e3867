/*
 * Looks up contact relations between two country/zip-code pairs through a Refit client and manages
 * the user's saved set of such relations. Every request carries the auth token and language code
 * read from the settings repository at call time, so a change there applies to the next call
 * without rebuilding the service. Incoming country codes go through the country service's reverse
 * fix before they are sent. GetRelationContacts checks the server's results against the saved set,
 * so callers can tell which results are already saved and under which id.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Contact;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class ContactsService : IContactsService
{
    private readonly ISettingsRepository _settingsRepository;
    private readonly ICountryService _countryService;
    private readonly IContactsRemote _contactsRemote;

    public ContactsService(IHttpClientService httpClientService, ISettingsRepository settingsRepository, ICountryService countryService)
    {
        _settingsRepository = settingsRepository;
        _countryService = countryService;
        // Refit generates the IContactsRemote implementation over the shared HttpClient and Refit
        // settings; it is built once here and reused by every method.
        _contactsRemote = RestService.For<IContactsRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
    }
    
    public async Task<RelationContacts[]> GetRelationContacts(string countryCodeFrom, string countryCodeTo, string zipCodeFrom,
        string zipCodeTo)
    {
        // Each country code is reverse-fixed, so an input of "en" is sent as "GB" while "DE"
        // passes through unchanged.
        var request = new ContactRequest
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode(),
            CountryCodeFrom = _countryService.ReverseCountryIsoCodeFix(countryCodeFrom),
            CountryCodeTo = _countryService.ReverseCountryIsoCodeFix(countryCodeTo),
            ZipCodeFrom = zipCodeFrom,
            ZipCodeTo = zipCodeTo
        };
        
        var contactRelations = await _contactsRemote.GetRelationContacts(request);

        // This is a second remote call; the saved relations are fetched fresh on each call rather
        // than cached.
        var userRelationContacts = await GetUserRelationContacts();
        
        foreach (var relation in contactRelations)
        {
            // Linear search per result: a relation counts as saved when a saved entry matches all
            // four route fields exactly, case included.
            var foundRelation = userRelationContacts.FirstOrDefault(x => CompareRelation(x, relation));
            if (foundRelation != null)
            {
                relation.IsSaved = true;
                // Copies the saved entry's id so the caller can pass it to
                // DeleteUserRelationContacts.
                relation.RelationId = foundRelation.RelationContactsId;
            }
        }
        return contactRelations;
    }

    public async Task<UserRelationContacts[]> GetUserRelationContacts()
    {
        var request = new AuthRequest
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode()
        };
        return await _contactsRemote.GetUserRelationContacts(request);
    }
    
    public async Task<long?> SetUserRelationContacts(string countryCodeFrom, string countryCodeTo, string zipCodeFrom,
        string zipCodeTo)
    {
        var request = new ContactRequest
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode(),
            CountryCodeFrom = _countryService.ReverseCountryIsoCodeFix(countryCodeFrom),
            CountryCodeTo = _countryService.ReverseCountryIsoCodeFix(countryCodeTo),
            ZipCodeFrom = zipCodeFrom,
            ZipCodeTo = zipCodeTo
        };
        return await _contactsRemote.SetUserRelationContacts(request);
    }
    
    public async Task DeleteUserRelationContacts(long relationContactsId)
    {
        var request = new RelationContactsRequest
        {
            AuthToken = await _settingsRepository.GetAuthToken(),
            Language = await _settingsRepository.GetLanguageCode(),
            RelationContactsId = relationContactsId
        };
        
        await _contactsRemote.DeleteUserRelationContacts(request);
    }
    
    private bool CompareRelation(UserRelationContacts userRelation, RelationContacts relation)
    {
        if (userRelation.CountryFrom == relation.CountryFrom && userRelation.CountryTo == relation.CountryTo &&
            userRelation.ZipCodeFrom == relation.ZipCodeFrom && userRelation.ZipCodeTo == relation.ZipCodeTo)
        {
            return true;
        }
        
        return false;
    }
}
