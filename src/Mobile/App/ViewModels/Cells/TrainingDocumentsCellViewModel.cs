/*
 * Holds the bindable state of a training document list cell: its data text, selection, command,
 * video id and video web key. Each setter raises a change notification only when the value really
 * changes. The margin follows IsLastInSequence: every cell keeps a 1-unit top edge, and the last
 * cell also gets a 1-unit bottom edge.
 */
using System.Windows.Input;
using GalroVex.Mobile.App;
using GalroVex.Mobile.App.Interfaces;
using GalroVex.Mobile.App.Models;
using GalroVex.Mobile.App.Services;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.ViewModels.Cells
{
    public class TrainingDocumentsCellViewModel : BaseViewModel, ICellViewModel
    {
        private ICommand _itemCommand;
        private string _data;
        private bool _selected;
        private bool _isLastInSequence;
        private Thickness _margin;
        private string _videoId;
        private string _videoWebKey;

        public CellType CellType => CellType.TrainingDocumentsCellViewModel;
        
        public ICommand ItemCommand
        {
            get => _itemCommand;
            set
            {
                if (Equals(_itemCommand, value)) return;
                _itemCommand = value;
                OnPropertyChanged();
            }
        }

        public string Data
        {
            get => _data;
            set
            {
                if (string.Equals(_data, value)) return;
                _data = value;
                OnPropertyChanged();
            }
        }

        public bool Selected
        {
            get => _selected;
            set
            {
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged();
            }
        }

        public bool IsLastInSequence
        {
            get => _isLastInSequence;
            set
            {
                if (_isLastInSequence == value) return;
                _isLastInSequence = value;
                // The margin is recomputed before this property's own notification, and the Margin
                // setter raises its own notification. For example, going from false to true sets
                // the margin to (0,1,0,1).
                OnIsLastInSequenceChanged();
                OnPropertyChanged();
            }
        }

        public Thickness Margin
        {
            get => _margin;
            set
            {
                // Thickness equality compares all four sides, so the margin rule recomputing an
                // identical value raises nothing.
                if (_margin == value) return;
                _margin = value;
                OnPropertyChanged();
            }
        }

        public string VideoId
        {
            get => _videoId;
            set
            {
                if (string.Equals(_videoId, value)) return;
                _videoId = value;
                OnPropertyChanged();
            }
        }
        
        public string VideoWebKey
        {
            get => _videoWebKey;
            set
            {
                if (string.Equals(_videoWebKey, value)) return;
                _videoWebKey = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// IsLastInSequence starts false, and its setter returns early for that value. The rule is
        /// therefore applied here once, so a new cell starts with (0,1,0,0).
        /// </summary>
        public TrainingDocumentsCellViewModel()
        {
            OnIsLastInSequenceChanged();
        }
        
        private void OnIsLastInSequenceChanged()
        {
            // Thickness takes left, top, right and bottom in that order, so only the bottom edge
            // differs between the two cases.
            Margin = IsLastInSequence
                ? new Thickness(0, 1, 0, 1)
                : new Thickness(0, 1, 0, 0);
        }
    }
}
