/*
 * Declares a Border subclass that adds no behaviour of its own.
 */
namespace GalroVex.Mobile.App.Controls
{
    public class KewlBorder : Border
    {
        public KewlBorder()
        {
        }
    }
}
