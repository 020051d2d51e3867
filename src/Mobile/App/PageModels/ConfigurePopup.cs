/*
 * Plain settings bag whose texts and visibility PopupBasePageModel.Init copies into its bindable
 * properties, and whose commands it runs before closing.
 */
using System.Windows.Input;

namespace GalroVex.Mobile.App.PageModels;

public class ConfigurePopup
{
    public ICommand CancelCommand { get; set; }
    public string CancelText { get; set; }
    public bool CancelVisible { get; set; }
    public string Content { get; set; }
    public ICommand OkCommand { get; set; }
    public string OkImage { get; set; }
    public string OkText { get; set; }
    public string Title { get; set; }
}
