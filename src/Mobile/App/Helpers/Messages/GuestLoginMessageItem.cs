/*
 * Messenger message type that carries one string and adds no members.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class GuestLoginMessageItem : ValueChangedMessage<string>
{
    public GuestLoginMessageItem(string value) : base(value)
    {
    }
}
