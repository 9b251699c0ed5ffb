/*
 * Abstract menu item for drag-and-drop sources; subclasses supply the Type used as the drag format
 * and the object dragged as data.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseDragAndDropViewModel : BaseMenuViewModel
    {
        public BaseDragAndDropViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        public abstract Type Format { get; }
        public abstract object Data { get; }
    }
}
