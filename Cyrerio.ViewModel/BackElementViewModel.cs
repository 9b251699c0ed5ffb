/*
 * Represents a directory entry that navigates back. Opening it, through Open or the Enter key,
 * raises the Back event with the element's DirectoryInfo, and its OrderIndex is fixed at 0.
 */
using System;
using System.IO;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class BackOpeningEventArgs : BaseElementEventArgs<DirectoryInfo>
    {
        public BackOpeningEventArgs(DirectoryInfo directoryInfo)
            : base(directoryInfo)
        {
        }
    }

    public class BackElementViewModel : BaseElementViewModel<DirectoryInfo>
    {
        public BackElementViewModel(IMessenger messenger, string path)
            : base(messenger, path, ElementType.Back)
        {
        }

        public override int OrderIndex => 0;

        public event EventHandler<BackOpeningEventArgs> Back;

        protected override void Open()
        {
            // Handlers receive Info, the DirectoryInfo held by the base element; nothing happens
            // when no handler is attached.
            this.Back?.Invoke(this, new BackOpeningEventArgs(this.Info));
        }

        protected override void OnKeyDown(ConsoleKey key)
        {
            if (key == ConsoleKey.Enter)
            {
                this.Open();
            }
        }
    }
}
