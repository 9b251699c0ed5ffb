/*
 * Builds the toolbar ribbon menu: a data-sheet menu plus one add-layer item for every LayerType
 * except None, each constructed through the IoC provider. Selecting any of those items sends an
 * AddLayerMessage carrying the chosen type. The toolbar itself creates no layer.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.ObjectModel;

namespace Cyrerio.ViewModel
{
    public class ToolBarMenuViewModel : BaseMenuViewModel<RibbonMenuType>
    {
        public ObservableCollection<BaseIconMenuViewModel<LayerType>> AddLayerItems { get; }
            = new ObservableCollection<BaseIconMenuViewModel<LayerType>>();
        public DataSheetMenuViewModel DataSheetMenuView { get; private set; }
        public ToolBarMenuViewModel(IMessenger messenger) :
            base(messenger, RibbonMenuType.ToolBar)
        {
            InitializeDataSheetMenuView();
            InitializeAddLayerItems();
        }
        private void InitializeDataSheetMenuView()
        {
            DataSheetMenuView = IoCProvider.Construct<DataSheetMenuViewModel>(this);
        }
        private void InitializeAddLayerItems()
        {
            // One handler instance serves every item. The items follow the declaration order of
            // LayerType values.
            var menuSelectedHandler = new EventHandler<MenuSelectedArgs<LayerType>>(OnAddLayerMenuSelected);
            foreach (var layerType in Enum.GetValues(typeof(LayerType)))
            {
                if (!layerType.Equals(LayerType.None))
                {
                    var layerItem = IoCProvider.Construct<AddLayerItemViewModel>(this, layerType);
                    layerItem.MenuSelected += menuSelectedHandler;
                    AddLayerItems.Add(layerItem);
                }
            }
        }
        private void OnAddLayerMenuSelected(object sender, MenuSelectedArgs<LayerType> e)
        {
            MessengerInstance.Send(new AddLayerMessage(e.SelectedMenuType));
        }
    }
}
