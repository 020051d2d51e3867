/*
 * Messenger message that Upload sends after a GPM upload succeeds; on receipt, Upload reloads that
 * page.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace GalroVex.Mobile.App.Helpers.Messages;

public class OnUploadSuccededGpmDocumentsRefreshItem : ValueChangedMessage<string>
{
    public OnUploadSuccededGpmDocumentsRefreshItem(string value) : base(value)
    {
    }
}
