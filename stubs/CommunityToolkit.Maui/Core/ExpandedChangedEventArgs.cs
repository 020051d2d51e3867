// Stand-in for the CommunityToolkit.Maui library: the event data of Expander.ExpandedChanged.
namespace CommunityToolkit.Maui.Core;

public class ExpandedChangedEventArgs : EventArgs
{
    public ExpandedChangedEventArgs(bool isExpanded)
    {
        IsExpanded = isExpanded;
    }

    public bool IsExpanded { get; }
}
