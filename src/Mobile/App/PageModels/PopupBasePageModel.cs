/*
 * Popup page model base that exposes bindable title, text, visibility and command properties, each
 * setter raising a change notification only when the value actually differs. Init takes a
 * ConfigurePopup, copies its texts and cancel visibility into those properties, and replaces the
 * caller's commands with wrappers that run the caller's command and then close the popup. The OK
 * button's horizontal layout follows CancelVisible through OnCancelVisibleChanged. Subclasses may
 * instead set texts and commands themselves and pass other init data, in which case Init's
 * ConfigurePopup branch leaves them untouched.
 */
using System.Windows.Input;

namespace GalroVex.Mobile.App.PageModels;

public class PopupBasePageModel : BasePageModel
{
    private ConfigurePopup __configData;
    private ICommand _cancelCommand;
    private string _cancelText;
    private bool _cancelVisible;
    private string _content;
    private ICommand _okCommand;
    private LayoutOptions _okHorizontalOptions;
    private string _okImage;
    private string _okText;

    /// <summary>
    /// Kept so the wrapper commands built in Init read the caller's commands when they are
    /// executed, not when Init runs.
    /// </summary>
    private ConfigurePopup _configData
    {
        get => __configData;
        set
        {
            if (Equals(__configData, value))
            {
                return;
            }

            __configData = value;
            RaisePropertyChanged(nameof(_configData));
        }
    }

    public ICommand CancelCommand
    {
        get => _cancelCommand;
        set
        {
            if (Equals(_cancelCommand, value))
            {
                return;
            }

            _cancelCommand = value;
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    public string CancelText
    {
        get => _cancelText;
        set
        {
            if (string.Equals(_cancelText, value, StringComparison.Ordinal))
            {
                return;
            }

            _cancelText = value;
            RaisePropertyChanged(nameof(CancelText));
        }
    }

    public bool CancelVisible
    {
        get => _cancelVisible;
        set
        {
            if (_cancelVisible == value)
            {
                return;
            }

            _cancelVisible = value;
            // Runs before this property's notification, so OkHorizontalOptions is already updated
            // when listeners react to CancelVisible.
            OnCancelVisibleChanged();
            RaisePropertyChanged(nameof(CancelVisible));
        }
    }

    public string Content
    {
        get => _content;
        set
        {
            if (string.Equals(_content, value, StringComparison.Ordinal))
            {
                return;
            }

            _content = value;
            RaisePropertyChanged(nameof(Content));
        }
    }

    public ICommand OkCommand
    {
        get => _okCommand;
        set
        {
            if (Equals(_okCommand, value))
            {
                return;
            }

            _okCommand = value;
            RaisePropertyChanged(nameof(OkCommand));
        }
    }

    public LayoutOptions OkHorizontalOptions
    {
        get => _okHorizontalOptions;
        set
        {
            if (_okHorizontalOptions == value)
            {
                return;
            }

            _okHorizontalOptions = value;
            RaisePropertyChanged(nameof(OkHorizontalOptions));
        }
    }

    public string OkImage
    {
        get => _okImage;
        set
        {
            if (string.Equals(_okImage, value, StringComparison.Ordinal))
            {
                return;
            }

            _okImage = value;
            RaisePropertyChanged(nameof(OkImage));
        }
    }

    public string OkText
    {
        get => _okText;
        set
        {
            if (string.Equals(_okText, value, StringComparison.Ordinal))
            {
                return;
            }

            _okText = value;
            RaisePropertyChanged(nameof(OkText));
        }
    }

    public override void Init(object initData)
    {
        base.Init(initData);

        if (initData is ConfigurePopup configurePopup)
        {
            _configData = configurePopup;

            Title = _configData.Title;
            Content = _configData.Content;
            CancelVisible = _configData.CancelVisible;
            CancelText = _configData.CancelText;

            // The caller's cancel command runs first, then the popup is closed; a null caller
            // command just closes.
            CancelCommand = new Command(async () =>
            {
                _configData.CancelCommand?.Execute(null);

                await Close();
            });

            OkText = _configData.OkText;

            OkCommand = new Command(async () =>
            {
                _configData?.OkCommand?.Execute(null);

                await Close();
            });

            // Needed because the CancelVisible setter returns early when the value equals the
            // current one; with CancelVisible false matching the default, the OK layout would
            // otherwise never be set.
            OnCancelVisibleChanged();
        }
    }

    public async Task Close()
    {
        await CoreMethods.PopPageModel(true, false);
    }

    /// <summary>
    /// Without a cancel button the OK button uses EndAndExpand to take the free row space; with one
    /// it stays at End beside it.
    /// </summary>
    private void OnCancelVisibleChanged()
    {
        OkHorizontalOptions = CancelVisible ? LayoutOptions.End : LayoutOptions.EndAndExpand;
    }
}
