/*
 * Holds the id, title and icon of one action menu entry.
 */
namespace GalroVex.Mobile.App.Helpers
{
    public class ActionMenuItem
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Icon { get; set; }
    }
}
