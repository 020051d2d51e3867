/*
 * Messenger message type that carries one string value; it defines only the pass-through
 * constructor.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using GalroVex.Mobile.App.ViewModels;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class TapOnPinItem : ValueChangedMessage<string>
{
    public TapOnPinItem(string value) : base(value)
    {
    }
}
