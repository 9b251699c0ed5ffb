/*
 * Represents one recently opened file. The full path is stored in the base Title, and the
 * displayed Title is only the file name without its extension. Selecting the item raises
 * OpenRecentItemClicked with the full path.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;

namespace Cyrerio.ViewModel
{
    public class OpenRecentItemClickedEventArgs : EventArgs
    {
        public string Path { get; }

        public OpenRecentItemClickedEventArgs(string path)
        {
            Path = path;
        }
    }

    public class OpenRecentItemViewModel : BaseMenuViewModel
    {
        public event EventHandler<OpenRecentItemClickedEventArgs> OpenRecentItemClicked;

        public OpenRecentItemViewModel(IMessenger messenger) : base(messenger) { }

        #region PublicProperties
        public override string Title
        {
            // For example, a stored path of docs\memo.txt is displayed as memo.
            get => Path.GetFileNameWithoutExtension(base.Title);
            set => base.Title = value;
        }

        /// <summary>
        /// The full path is what the menu uses for duplicate checks and file lookups.
        /// </summary>
        public string GetFullPath() => base.Title;
        #endregion

        #region Command
        public RelayCommand OnSelectCommand
        {
            get => new RelayCommand(() =>
            {
                OpenRecentItemClicked?.Invoke(this, new OpenRecentItemClickedEventArgs(base.Title));
            });
        }
        #endregion
    }
}
