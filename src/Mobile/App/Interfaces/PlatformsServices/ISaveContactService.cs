/*
 * Saves a contact from name, phone, fax and email, returning a bool.
 */
namespace GalroVex.Mobile.App.Interfaces.PlatformsServices;

public interface ISaveContactService
{
    Task<bool> SaveContact(string firstName, string lastName, string phone, string fax, string email);
}
