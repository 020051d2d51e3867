/*
 * Messenger message carrying one string value, with no members beyond its base.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class EnableGpsOnAndroidMessageItem : ValueChangedMessage<string>
{
    public EnableGpsOnAndroidMessageItem(string value) : base(value)
    {
    }
}
