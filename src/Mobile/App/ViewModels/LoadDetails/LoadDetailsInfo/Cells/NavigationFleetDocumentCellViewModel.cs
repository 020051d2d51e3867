/*
 * Bindable state for one fleet-document row in a cell list: document type title, file type, size
 * and upload date as display text, plus the selection, command and data members shared with other
 * cells. Its one piece of logic keeps Margin in step with IsLastInSequence, so both the
 * constructor and that property's setter call OnIsLastInSequenceChanged. Setters skip unchanged
 * values and otherwise notify.
 */
using System;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces;
using Microsoft.Maui;

namespace GalroVex.Mobile.App.ViewModels.LoadDetails.LoadDetailsInfo.Cells
{
    public class NavigationFleetDocumentCellViewModel: BaseViewModel, ICellViewModel
    {
        #region Properties
        /// <summary>
        /// Reports its row kind through the CellType member whose name matches this class.
        /// </summary>
        public CellType CellType => CellType.NavigationFleetDocumentCellViewModel;

        ICommand _itemCommand;
        public ICommand ItemCommand
        {
            get
            {
                return _itemCommand;
            }
            set
            {
                if (Equals(_itemCommand, value))
                {
                    return;
                }
                _itemCommand = value;
                OnPropertyChanged(nameof(ItemCommand));
            }
        }

        string _data;
        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                if (string.Equals(_data, value, StringComparison.Ordinal))
                {
                    return;
                }
                _data = value;
                OnPropertyChanged(nameof(Data));
            }
        }

        bool _selected;
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                if (_selected == value)
                {
                    return;
                }
                _selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        bool _isLastInSequence;
        public bool IsLastInSequence
        {
            get
            {
                return _isLastInSequence;
            }
            set
            {
                if (_isLastInSequence == value)
                {
                    return;
                }
                _isLastInSequence = value;
                // Margin is recomputed before IsLastInSequence is announced, so the Margin change
                // is raised first and a view reading both sees a consistent pair.
                OnIsLastInSequenceChanged();
                OnPropertyChanged(nameof(IsLastInSequence));
            }
        }

        Thickness _margin;
        public Thickness Margin
        {
            get
            {
                return _margin;
            }
            set
            {
                // Thickness is a value type, and == compares all four sides, so assigning the same
                // spacing again raises nothing.
                if (_margin == value)
                {
                    return;
                }
                _margin = value;
                OnPropertyChanged(nameof(Margin));
            }
        }

        string _fileType;
        /// <summary>
        /// Stored as plain display text with no parsing or validation here; the same holds for
        /// FileSize and UploadDate.
        /// </summary>
        public string FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                if (string.Equals(_fileType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fileType = value;
                OnPropertyChanged(nameof(FileType));
            }
        }

        string _documentTypeTitle;
        public string DocumentTypeTitle
        {
            get
            {
                return _documentTypeTitle;
            }
            set
            {
                if (string.Equals(_documentTypeTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _documentTypeTitle = value;
                OnPropertyChanged(nameof(DocumentTypeTitle));
            }
        }

        string _fileSize;
        public string FileSize
        {
            get
            {
                return _fileSize;
            }
            set
            {
                if (string.Equals(_fileSize, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fileSize = value;
                OnPropertyChanged(nameof(FileSize));
            }
        }

        string _uploadDate;
        public string UploadDate
        {
            get
            {
                return _uploadDate;
            }
            set
            {
                if (string.Equals(_uploadDate, value, StringComparison.Ordinal))
                {
                    return;
                }

                _uploadDate = value;
                OnPropertyChanged(nameof(UploadDate));
            }
        }
        #endregion

        #region Constructors
        public NavigationFleetDocumentCellViewModel()
        {
            // IsLastInSequence starts false and its setter ignores unchanged values. Without this
            // call, Margin would stay all zero until the flag became true; with it, Margin starts
            // at a top gap of 1.
            OnIsLastInSequenceChanged();
        }
        #endregion

        #region Private Methods
        void OnIsLastInSequenceChanged()
        {
            // Arguments are left, top, right, bottom. Every row gets a 1-unit top gap, and only
            // the last row also gets a 1-unit bottom gap. For example, three rows give three top
            // gaps of 1 and one final bottom gap of 1.
            Margin = IsLastInSequence ? new Thickness(0, 1, 0, 1) : new Thickness(0, 1, 0, 0);
        }
        #endregion
    }
}
