/*
 * Enum-keyed icon menu item that can be dragged; subclasses supply the Type used as the drag
 * format and the object carried as data.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseDragAndDropViewModel<TMenuType> : BaseIconMenuViewModel<TMenuType> where TMenuType : Enum
    {
        public BaseDragAndDropViewModel(IMessenger messenger, TMenuType menuType)
            : base(messenger, menuType)
        {
        }

        public abstract Type Format { get; }
        public abstract object Data { get; }
    }
}
