/*
 * View model for a directory entry. Double-click or Enter opens it by raising Opening with its
 * DirectoryInfo. A rename moves the directory within its own parent, and Title then reads the new
 * name from Info.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Model;
using Cyrerio.Define;
using System;
using System.IO;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class DirectoryOpeningEventArgs : BaseElementEventArgs<DirectoryInfo>
    {
        public DirectoryOpeningEventArgs(DirectoryInfo directoryInfo)
            : base(directoryInfo)
        {
        }
    }

    public class DirectoryElementViewModel : BaseElementViewModel<DirectoryInfo>
    {
        #region Events

        public event EventHandler<DirectoryOpeningEventArgs> Opening;
        
        #endregion
        #region Constructor
        public DirectoryElementViewModel(IMessenger messenger, string path)
            : base(messenger, path, ElementType.Directory)
        {
        }

        #endregion
        /// <summary>
        /// Directories report 1 here; file elements report 2.
        /// </summary>
        public override int OrderIndex => 1;

        #region Properties

        public override string Title 
        {
            get => Info.Name;
            set
            {
                // Moving to a path in the same parent renames the folder. Info then points at the
                // new location, so Name returns the new title.
                Info.MoveTo(Path.Combine(Info.Parent.FullName, value));
                RaisePropertyChanged("Title");
            }
        }

        #endregion

        #region Methods

        protected override void OnRename(string newTitle)
        {
            // Names are compared with ordinal ==, so a name that differs only in case counts as
            // new. If a sibling already has the name, the rename is dropped without any message.
            bool exists = Info.Parent.GetDirectories().Any(directory => directory.Name == newTitle);
            if (!exists)
            {
                Title = newTitle;
            }
        }

        protected override void Open()
        {
            Opening?.Invoke(
                this,
                new DirectoryOpeningEventArgs(Info)
                );
        }
        protected override void OnKeyDown(ConsoleKey key)
        {
            if(key == ConsoleKey.Enter)
            {
                Open();
            }
        }
        #endregion
    }
}
