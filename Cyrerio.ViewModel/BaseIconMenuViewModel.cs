/*
 * Icon menu item whose title and icon resource are computed on each read from its MenuType through
 * abstract lookups. Its click command raises MenuSelected with that MenuType.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseIconMenuViewModel<TMenuType> : BaseMenuViewModel<TMenuType> where TMenuType : Enum
    {
        public BaseIconMenuViewModel(IMessenger messenger, TMenuType menuType)
            : base(messenger, menuType)
        {
        }

        /// <summary>
        /// A new command instance is built on every read.
        /// </summary>
        public virtual RelayCommand OnClickedCommand => new RelayCommand(() => this.OnMenuSelected(this.MenuType));

        public override string Title => this.GetTitle(this.MenuType);
        protected abstract string GetTitle(TMenuType menuType);

        public string IconResource => this.GetIconResource(this.MenuType);
        protected abstract string GetIconResource(TMenuType menuType);
    }
}
