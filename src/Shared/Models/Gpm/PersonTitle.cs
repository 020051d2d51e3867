/*
 * Two single-letter values, F and H; F is zero.
 */
namespace GalroVex.Shared.Models.Gpm;

public enum PersonTitle
{
    F,
    H
}
