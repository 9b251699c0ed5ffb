/*
 * View model with an IsSelected flag whose changes call OnIsSelectedChanged, the hook subclasses
 * use to react to selection.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseSelectableViewModel : BaseViewModel
    {
        private bool _isSelected;

        public BaseSelectableViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// Setting the value it already has does not call the hook.
        /// </summary>
        public bool IsSelected { get => this._isSelected; set => this.SetProperty(ref this._isSelected, value, () => this.OnIsSelectedChanged(value)); }

        protected virtual void OnIsSelectedChanged(bool isSelected) { }
    }
}
