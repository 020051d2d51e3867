/*
 * Configures a popup from a ConfigurePopup passed as init data, copying its title, content and OK
 * text. OK runs the configured command, closes the popup and then calls LogoutAll2, while cancel
 * only closes. With other init data no commands are set.
 */
using GalroVex.Mobile.App.Helpers;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public class TransportDetailPopUpPageModel : PopupBasePageModel
{
    public override void Init(object initData)
    {
        base.Init(initData);
        if (initData is ConfigurePopup configData)
        {
            ConfigData = configData;
            Title = ConfigData.Title;
            Content = ConfigData.Content;
            OkText = ConfigData.OkText;

            // Order matters here: the configured command runs first, then the popup closes, and
            // only then does the logout run.
            OkCommand = new Command(
                async () =>
                {
                    ConfigData?.OkCommand?.Execute(null);
                    await Close();
                    await LogoutAll2();
                }
            );

            CancelCommand = new Command(async () => await Close());
        }
    }
    private ConfigurePopup _configData;
    private ConfigurePopup ConfigData
    {
        get => _configData;
        set
        {
            if (Equals(_configData, value))
                return;

            _configData = value;
            RaisePropertyChanged();
        }
    }
}
