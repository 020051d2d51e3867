/*
 * Rating stars; each member's numeric value equals its star count, from Zero to Five.
 */
namespace GalroVex.Shared.Models.Form;

public enum Stars
{
    Zero,
    One,
    Two,
    Three,
    Four,
    Five,
}
