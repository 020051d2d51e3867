/*
 * Messenger message type that wraps a single string value and nothing more.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class SelectPinOnMapItem : ValueChangedMessage<string>
{
    public SelectPinOnMapItem(string value) : base(value)
    {
    }
}
