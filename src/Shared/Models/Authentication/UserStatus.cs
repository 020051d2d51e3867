/*
 * Account states; Active is zero, so an unset value reads as Active.
 */
namespace GalroVex.Shared.Models.Authentication;

public enum UserStatus
{
    Active,
    Inactive,
    New
}
