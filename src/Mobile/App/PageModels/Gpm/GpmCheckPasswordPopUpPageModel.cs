/*
 * Backs a pop-up that asks for a password. Init copies the display texts and two carried user
 * objects out of the GpmPasswordConfigurePopup it receives, then builds both commands. OK first
 * runs the caller's own OkCommand and then pops the pop-up, handing back the entered password
 * together with the two objects. Close pops without data. Each property setter raises a change
 * notification only when the new value differs from the stored one.
 */
using System.Windows.Input;
using GalroVex.Shared.Models.Gpm;
using Microsoft.Maui.Controls;

namespace GalroVex.Mobile.App.PageModels.Gpm;

public class GpmCheckPasswordPopUpPageModel : PopupBasePageModel
{
    /// <summary>
    /// Holds the configuration received in Init. Only Init sets it, and the OK command reads it
    /// later.
    /// </summary>
    private GpmPasswordConfigurePopup _configData;
    private string _passwordLabelText;
    private string _password;
    private GpmUserDetailsResponse _gpmUserDetails;
    private GpmPerson _gpmPersonOriginal;
    private string _closeText;
    private ICommand _closeCommand;

    private GpmPasswordConfigurePopup ConfigData
    {
        get => _configData;
        set
        {
            if (Equals(_configData, value))
                return;
            _configData = value;
            RaisePropertyChanged(nameof(ConfigData));
        }
    }

    public string PasswordLabelText
    {
        get => _passwordLabelText;
        set
        {
            if (string.Equals(_passwordLabelText, value, StringComparison.Ordinal))
                return;
            _passwordLabelText = value;
            RaisePropertyChanged(nameof(PasswordLabelText));
        }
    }

    public string Password
    {
        get => _password;
        set
        {
            if (string.Equals(_password, value, StringComparison.Ordinal))
                return;
            _password = value;
            RaisePropertyChanged(nameof(Password));
        }
    }

    public GpmUserDetailsResponse GpmUserDetails
    {
        get => _gpmUserDetails;
        set
        {
            if (Equals(_gpmUserDetails, value))
                return;
            _gpmUserDetails = value;
            RaisePropertyChanged(nameof(GpmUserDetails));
        }
    }

    public GpmPerson GpmPersonOriginal
    {
        get => _gpmPersonOriginal;
        set
        {
            if (Equals(_gpmPersonOriginal, value))
                return;
            _gpmPersonOriginal = value;
            RaisePropertyChanged(nameof(GpmPersonOriginal));
        }
    }

    public string CloseText
    {
        get => _closeText;
        set
        {
            if (string.Equals(_closeText, value, StringComparison.Ordinal))
                return;
            _closeText = value;
            RaisePropertyChanged(nameof(CloseText));
        }
    }

    public ICommand CloseCommand
    {
        get => _closeCommand;
        set
        {
            if (Equals(_closeCommand, value))
                return;
            _closeCommand = value;
            RaisePropertyChanged(nameof(CloseCommand));
        }
    }

    public GpmCheckPasswordPopUpPageModel()
    {
    }

    /// <summary>
    /// initData must be a GpmPasswordConfigurePopup. Any other type fails the cast, and null leaves
    /// ConfigData null so that reading its Title throws.
    /// </summary>
    public override void Init(object initData)
    {
        base.Init(initData);

        ConfigData = (GpmPasswordConfigurePopup)initData;
        Title = ConfigData.Title;
        PasswordLabelText = ConfigData.PasswordLabelText;
        GpmUserDetails = ConfigData.GpmUserDetails;
        GpmPersonOriginal = ConfigData.GpmPersonOriginal;
        OkText = ConfigData.OkText;
        CloseText = ConfigData.CloseText;

        OkCommand = new Command(async () =>
        {
            // The caller's command runs before the pop-up closes and receives null as its
            // parameter. It is skipped when the configuration carries no OkCommand.
            ConfigData?.OkCommand?.Execute(null);
            await CloseOk();
        });

        CloseCommand = new Command(async () =>
        {
            await Close();
        });
    }

    private async Task CloseOk()
    {
        // A null or empty password pops without returning any data. Otherwise the array order is
        // password, user details, original person, and the receiver must unpack it in that order.
        if (!string.IsNullOrEmpty(Password))
        {
            await CoreMethods.PopPageModel(new object[]
            {
                Password,
                GpmUserDetails,
                GpmPersonOriginal
            }, true, false);
        }
        else
        {
            // Passes the same two flags as the data-returning pop, so both exits close the page
            // the same way.
            await CoreMethods.PopPageModel(true, false);
        }
    }
}
