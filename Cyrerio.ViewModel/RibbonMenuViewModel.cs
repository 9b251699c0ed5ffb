/*
 * Holds the toolbar and layer-list ribbon menus and selects one at a time. Both commands go
 * through OnSelectRibbonMenu, which sets IsSelected by MenuType and re-raises the two computed
 * flags. The toolbar is selected at start.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class RibbonMenuViewModel : BaseViewModel
    {
        public ObservableCollection<BaseMenuViewModel<RibbonMenuType>> RibbonMenus { get; } = new ObservableCollection<BaseMenuViewModel<RibbonMenuType>>();

        public RibbonMenuViewModel(IMessenger messenger)
            : base(messenger)
        {
            InitializeRibbonMenus();
        }

        /// <summary>
        /// First() needs a menu of the given type; the constructor adds both types.
        /// </summary>
        public bool IsToolBarSelected => RibbonMenus.First(menu => menu.MenuType == RibbonMenuType.ToolBar).IsSelected;

        public bool IsLayerListSelected => RibbonMenus.First(menu => menu.MenuType == RibbonMenuType.LayerList).IsSelected;

        public RelayCommand OnClickToolBarCommand => new RelayCommand(() => OnSelectRibbonMenu(RibbonMenuType.ToolBar));

        public RelayCommand OnClickLayerListCommand => new RelayCommand(() => OnSelectRibbonMenu(RibbonMenuType.LayerList));

        private void InitializeRibbonMenus()
        {
            RibbonMenus.Add(IoCProvider.Construct<ToolBarMenuViewModel>(this));
            RibbonMenus.Add(IoCProvider.Construct<LayerListMenuViewModel>(this));

            OnSelectRibbonMenu(RibbonMenuType.ToolBar);
        }

        private void OnSelectRibbonMenu(RibbonMenuType ribbonMenu)
        {
            foreach (var menu in RibbonMenus)
            {
                // Every menu whose type matches becomes selected, and all others are deselected.
                menu.IsSelected = menu.MenuType == ribbonMenu;
            }

            // The two flags are computed from the menus, so they must be re-raised after every
            // change.
            RaisePropertyChanged(() => IsToolBarSelected);
            RaisePropertyChanged(() => IsLayerListSelected);
        }
    }
}
