/*
 * Declares contact lookups keyed by source and destination country and zip codes, plus storing,
 * listing and deleting per-user relation contacts by their long id.
 */
using GalroVex.Shared.Models.Contact;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface IContactsService
{
    Task<RelationContacts[]> GetRelationContacts(string countryCodeFrom, string countryCodeTo, string zipCodeFrom, string zipCodeTo);
    Task<UserRelationContacts[]> GetUserRelationContacts();
    Task<long?> SetUserRelationContacts(string countryCodeFrom, string countryCodeTo, string zipCodeFrom, string zipCodeTo);
    Task DeleteUserRelationContacts(long relationContactsId);
}
