/*
 * Selectable menu item with a Title whose changes run the OnTitleChanged hook, which subclasses
 * can override.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseMenuViewModel : BaseSelectableViewModel
    {
        private string _title;

        public BaseMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// OnTitleChanged runs only when the new title's hash code differs from the old one.
        /// </summary>
        public virtual string Title { get => this._title; set => this.SetProperty(ref this._title, value, () => this.OnTitleChanged(value)); }

        protected virtual void OnTitleChanged(string newTitle) { }
    }
}
