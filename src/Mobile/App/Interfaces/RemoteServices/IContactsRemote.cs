/*
 * Refit client for relation contacts: it reads them with a ContactRequest or an AuthRequest, and
 * saves them with SetUserRelationContacts, whose returned id may be null. It deletes them with a
 * RelationContactsRequest, which returns no result.
 */
using GalroVex.Shared.Models;
using GalroVex.Shared.Models.Contact;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface IContactsRemote
{
    [Post("/Contacts/GetRelationContacts")]
    Task<RelationContacts[]> GetRelationContacts(ContactRequest request);

    [Post("/Contacts/GetUserRelationContacts")]
    Task<UserRelationContacts[]> GetUserRelationContacts(AuthRequest request);

    [Post("/Contacts/SetUserRelationContacts")]
    Task<long?> SetUserRelationContacts(ContactRequest request);

    [Post("/Contacts/DeleteUserRelationContacts")]
    Task DeleteUserRelationContacts(RelationContactsRequest request);
}
