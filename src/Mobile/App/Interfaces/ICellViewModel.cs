/*
 * Shared surface of cell models: a read-only CellType and Margin, plus a settable item command,
 * title, data string, selection flag and last-in-sequence flag.
 */
using System.Windows.Input;
using Microsoft.Maui;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.Interfaces
{
    public interface ICellViewModel
    {
        CellType CellType { get; }
        ICommand ItemCommand { get; set; }
        string Title { get; set; }
        string Data { get; set; }
        bool Selected { get; set; }
        bool IsLastInSequence { get; set; }
        Thickness Margin { get; }
    }
}
