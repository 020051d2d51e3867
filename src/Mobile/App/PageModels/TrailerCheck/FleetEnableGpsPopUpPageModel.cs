/*
 * Backs a popup page whose texts and buttons come from a configuration object passed at
 * initialisation. Init copies the title, content, OK text and OK visibility from that object into
 * bindable properties and builds the OK and Cancel commands. If initData is any other type,
 * nothing is copied and the commands are not replaced. Each setter raises a change notification
 * only when the value actually changes.
 */
using System;

namespace GalroVex.Mobile.App.PageModels.TrailerCheck
{
    public class FleetEnableGpsPopUpPageModel : PopupBasePageModel
    {
        private bool _okIsVisible = true;
        private FleetEnableGpsConfigurePopup _configData;
        private string _image;

        private FleetEnableGpsConfigurePopup ConfigData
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

        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal))
                    return;
                _image = value;
                RaisePropertyChanged();
            }
        }

        public bool OkIsVisible
        {
            get => _okIsVisible;
            set
            {
                if (_okIsVisible == value)
                    return;
                _okIsVisible = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData is FleetEnableGpsConfigurePopup peviousPageData)
            {
                ConfigData = peviousPageData;

                Title = ConfigData.Title;
                Content = ConfigData.Content;
                OkText = ConfigData.OkText;
                OkIsVisible = ConfigData.OkIsVisible;


                // OK first runs the caller's OkCommand, if there is one, with a null parameter,
                // then closes. The popup closes even when no command was configured.
                OkCommand = new Microsoft.Maui.Controls.Command( async () =>
                {
                    ConfigData?.OkCommand?.Execute(null);
                    await Close();
                });
                // Cancel only closes and never calls back into the configuration.
                CancelCommand = new Microsoft.Maui.Controls.Command(async () =>
                {
                    await Close();
                });
            }
        }
    }
}
