/*
 * Shows the layer list in the ribbon and mirrors layer state from messenger traffic. A
 * LayersChangedMessage rebuilds every row, and a LayerSelectedMessage moves the selection and
 * refreshes the selected row's name and lock state. The forward and backward commands only
 * broadcast a SwapLayerMessage.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class LayerListMenuViewModel : BaseMenuViewModel<RibbonMenuType>
    {
        public ObservableCollection<LayerListItemViewModel> LayerListItems { get; } = new ObservableCollection<LayerListItemViewModel>();

        public LayerListMenuViewModel(IMessenger messenger) :
            base(messenger, RibbonMenuType.LayerList)
        {
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<LayerSelectedMessage>(this, OnLayerSelectedMessage);
            messenger.Register<LayersChangedMessage>(this, OnLayersChangedMessage);
        }


        public RelayCommand OnForwardLayerCommand
        {
            get => new RelayCommand(() => MessengerInstance.Send(new SwapLayerMessage(SwapType.Forward)));
        }
        public RelayCommand OnBackwardLayerCommand
        {

            get => new RelayCommand(() => MessengerInstance.Send(new SwapLayerMessage(SwapType.Backward)));
        }
        public LayerListItemViewModel SelectedLayerListItem
        {
            // Computed on each read from the rows' IsSelected flags, so it is null when no row is
            // selected.
            get => LayerListItems.FirstOrDefault(item => item.IsSelected);
        }
        private void OnLayerSelectedMessage(LayerSelectedMessage message)
        {
            foreach (var item in LayerListItems)
            {
                // Every row's flag is rewritten, so a hash code with no matching row leaves
                // nothing selected.
                item.IsSelected = item.LayerHashCode == message.HashCode;
            }

            var selectedItem = LayerListItems.FirstOrDefault(item => item.IsSelected);
            if (selectedItem != null)
            {
                // Only the first selected row takes the message's name and lock state.
                selectedItem.Title = message.Name;
                selectedItem.IsLocked = message.IsLocked;
            }
        }
        private void OnLayersChangedMessage(LayersChangedMessage message)
        {
            // Rows are rebuilt from scratch, so nothing is selected until the next
            // LayerSelectedMessage. They are added in reverse order, e.g. layers A, B, C are
            // listed as C, B, A.
            LayerListItems.Clear();
            foreach (var layer in Enumerable.Reverse(message.LayerInfos))
            {
                var tempLayer = IoCProvider.Construct<LayerListItemViewModel>(this);
                tempLayer.Title = layer.Name;
                tempLayer.IsLocked = layer.IsLocked;
                tempLayer.LayerHashCode = layer.HashCode;
                LayerListItems.Add(tempLayer);
            }
        }
    }
}
