/*
 * Context menu for a memo element that turns its delete, copy and rename commands into matching
 * events, each with empty args. Subscribers do the actual work.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class ElementContextMenuViewModel : BaseViewModel
    {
        public ElementContextMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// A new command is built on each read, and nothing happens when no handler is attached.
        /// </summary>
        public RelayCommand OnDeleteMemoCommand => new RelayCommand(() => this.Delete?.Invoke(this, EventArgs.Empty));
        public RelayCommand OnMemoCopyCommand => new RelayCommand(() => this.Copy?.Invoke(this, EventArgs.Empty));
        public RelayCommand OnRenameMemoCommand => new RelayCommand(() => this.Rename?.Invoke(this, EventArgs.Empty));

        public event EventHandler<EventArgs> Delete;
        public event EventHandler<EventArgs> Copy;
        public event EventHandler<EventArgs> Rename;
    }
}
