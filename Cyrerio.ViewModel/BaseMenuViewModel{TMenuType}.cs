/*
 * Menu item tied to an enum value. MenuType is set by the constructor or by subclasses, and
 * OnMenuSelected raises MenuSelected with a chosen value for listeners.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseMenuViewModel<TMenuType> : BaseMenuViewModel where TMenuType : Enum
    {
        public BaseMenuViewModel(IMessenger messenger, TMenuType menuType)
            : base(messenger)
        {
            // This runs the setter, so OnMenuTypeChanged fires here, before any derived
            // constructor body runs, unless menuType has the same hash code as the enum's default.
            this.MenuType = menuType;
        }

        private TMenuType _menuType;
        public virtual TMenuType MenuType { get => this._menuType; protected set => this.SetProperty(ref this._menuType, value, () => this.OnMenuTypeChanged(value)); }
        public event EventHandler<MenuSelectedArgs<TMenuType>> MenuSelected;

        protected virtual void OnMenuTypeChanged(TMenuType menuType) { }
        protected void OnMenuSelected(TMenuType selectedMenuType)
        {
            this.MenuSelected?.Invoke(this, new MenuSelectedArgs<TMenuType>(selectedMenuType));
        }
    }
}
