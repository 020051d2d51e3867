/*
 * Messenger message type carrying one string value, with no extra members.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class RemoveBottomItem : ValueChangedMessage<string>
{
    public RemoveBottomItem(string value) : base(value)
    {
    }
}
