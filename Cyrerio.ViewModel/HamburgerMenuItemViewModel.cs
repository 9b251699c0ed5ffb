/*
 * A single hamburger menu entry identified by a HamburgerMenuType. Clicking it passes that type to
 * the base class's OnMenuSelected. Its label is read from the enum value's description.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class HamburgerMenuItemViewModel : BaseMenuViewModel<HamburgerMenuType>
    {
        public HamburgerMenuItemViewModel(IMessenger messenger, HamburgerMenuType menuType) : base(messenger, menuType) { }

        #region Commands
        public RelayCommand OnMenuClickedCommand
        {
            get => new RelayCommand(() =>
            {
                OnMenuSelected(this.MenuType);
            });
        }
        #endregion


        #region OverrideMethods
        /// <summary>
        /// Reads the label through GetEnumDescription rather than ToString, so renaming the enum
        /// member does not change the displayed text.
        /// </summary>
        public override string Title => Cyrerio.Common.EnumExtension.GetEnumDescription(this.MenuType);
        #endregion
    }
}
