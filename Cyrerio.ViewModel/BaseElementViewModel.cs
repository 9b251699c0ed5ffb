/*
 * Base view models for file-system entries shown in a list. Each element builds a FileInfo or
 * DirectoryInfo for its path and turns UI gestures into calls to subclass hooks. Double-click and
 * key commands go to the abstract Open and OnKeyDown, and title edits go to OnRename.
 * BaseElementEventArgs carries the entry's info to handlers of element events.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using System;
using System.IO;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Event-args base that hands the element's FileInfo or DirectoryInfo to event handlers.
    /// </summary>
    public abstract class BaseElementEventArgs<TFileSystemInfo> : EventArgs
        where TFileSystemInfo : FileSystemInfo
    {
        public TFileSystemInfo Info { get; }
        public BaseElementEventArgs(TFileSystemInfo info)
        {
            Info = info;
        }
    }
    public abstract class BaseElementViewModel<TFileSystemInfo> : BaseMenuViewModel<ElementType>, IBaseElement
        where TFileSystemInfo : FileSystemInfo
    {
        #region Information
        public TFileSystemInfo Info { get; private set; }
        public abstract int OrderIndex { get; }
        #endregion

        #region Properties
        public virtual bool IsEditableName => false;

        private bool _isVisible = true;
        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        private bool _isEditMode = false;
        public bool IsEditMode
        {
            // Edit mode reads false whenever the name is not editable, even after it has been set
            // to true, so a read-only element never shows as renaming.
            get => IsEditableName && _isEditMode;
            set => Set(ref _isEditMode, value);
        }
        #endregion

        #region Command
        public RelayCommand<string> OnTitleChangedCommand
        {
            get => new RelayCommand<string>(newTitle =>
            {
                OnRename(newTitle);
            });
        }
        public virtual RelayCommand<IFilterMouseEventArgs> OnMouseDoubleClickCommand 
        {
            get => new RelayCommand<IFilterMouseEventArgs>(e =>
            {
                // The filter args are disposed once the handler returns, and only a left-button
                // press opens the element.
                using (e)
                {
                    if (e.IsLeftButtonPress)
                    {
                        Open();
                    }
                }
            });
        }
        public RelayCommand<IFilterKeyEventArgs> OnKeyDownCommand
        {
            get => new RelayCommand<IFilterKeyEventArgs>(e => OnKeyDown(e.Key));
        }
        #endregion

        #region Constructor
        public BaseElementViewModel(IMessenger messenger, string path,ElementType elementType):
            base(messenger, elementType)
        {
            SetInfo(path);
        }
        protected void SetInfo(string path)
        {
            // Calls the TFileSystemInfo constructor that takes one string, so the path becomes a
            // new FileInfo or DirectoryInfo. It is protected so subclasses can point the element
            // at another path.
            Info = Activator.CreateInstance(typeof(TFileSystemInfo), path) as TFileSystemInfo;
        }
        #endregion

        #region Methods
        /// <summary>
        /// By default renames are ignored; subclasses that allow renaming override this.
        /// </summary>
        protected virtual void OnRename(string newTitle) { }
        protected abstract void Open();
        protected abstract void OnKeyDown(ConsoleKey key);
        #endregion
    }
}
