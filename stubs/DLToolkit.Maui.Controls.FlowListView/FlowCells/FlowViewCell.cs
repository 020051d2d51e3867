// Stand-in for the DLToolkit FlowListView library: the base class of views used as FlowListView
// column templates.
namespace DLToolkit.Maui.Controls.FlowListView.FlowCells;

public class FlowViewCell : ContentView
{
}
