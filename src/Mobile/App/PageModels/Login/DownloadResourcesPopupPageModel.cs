/*
 * Sets up a popup from a ConfigurePopup passed as init data, copying its title, content and OK
 * text and wiring the OK and Cancel commands. OK closes the popup on the main thread and then runs
 * the caller's own OK command. Cancel only closes the popup. Any other init data leaves the popup
 * as the base Init left it.
 */
using System;
using FreshMvvm;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.ViewModels.Cells;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class DownloadResourcesPopUpPageModel : PopupBasePageModel
    {
        private ConfigurePopup _configData;
        private ConfigurePopup ConfigData
        {
            get { return _configData; }
            set
            {
                if (Equals(_configData, value))
                    return;
                _configData = value;
                RaisePropertyChanged("ConfigData");
            }
        }



        #region Init
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData is ConfigurePopup configData)
            {
                ConfigData = configData;

                Title = ConfigData.Title;
                Content = ConfigData.Content;
                OkText = ConfigData.OkText;
                //If OK button command is null, just close the popup
                OkCommand = new Command(() => MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // Closing first means the caller's command runs only after the popup is gone.
                    await Close();
                    ConfigData?.OkCommand?.Execute(null);
                }));
                CancelCommand = new Command(async () => await Close());
            }
        }
        #endregion
    }
}
