/*
 * Adds no members; behaves as ListView but is a distinct type.
 */
namespace GalroVex.Mobile.App.Views.CustomViews;

public class FixedListView : ListView
{
}
