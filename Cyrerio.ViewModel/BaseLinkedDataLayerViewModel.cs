/*
 * Base for layers whose content can be linked to a data column. ColumnIndex is stored in the layer
 * model, and a non-negative value marks the layer as linked. Dropping an integer on the layer
 * sends a message with the model's hash code and the dropped column index, and the receiver does
 * the linking.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseLinkedDataLayerViewModel<TLayerModel> : BaseLayerViewModel<TLayerModel>, ILinkedDataLayer where TLayerModel : BaseLinkedDataLayerModel
    {
        public BaseLinkedDataLayerViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        public BaseLinkedDataLayerViewModel(IMessenger messenger, TLayerModel layerModel)
            : base(messenger, layerModel)
        {
        }

        /// <summary>
        /// For example, -1 gives false and 0 gives true.
        /// </summary>
        public bool IsLinkedData => this.ColumnIndex >= 0;
        public int ColumnIndex
        {
            get => this.LayerModel.ColumnIndex;
            set
            {
                this.LayerModel.ColumnIndex = value;
                this.RaisePropertyChanged(nameof(this.ColumnIndex));
                this.RaisePropertyChanged(nameof(this.IsLinkedData));
            }
        }

        private string _data;
        /// <summary>
        /// This value lives only in this view model; the barcode container layer overrides it so
        /// the value is stored in its model instead.
        /// </summary>
        public virtual string Data { get => this._data; set => this.Set(ref this._data, value); }

        public RelayCommand<IFilterDragEventArgs> OnDragAndDropCommand => new RelayCommand<IFilterDragEventArgs>(e => this.OnDragAndDrop(e));
        protected virtual void OnDragAndDrop(IFilterDragEventArgs e)
        {
            using (e)
            {
                if (e.GetDataPresent(typeof(int)))
                {
                    this.MessengerInstance.Send(new DragAndDropExcelDataMessage(this.LayerModel.GetHashCode(), e.GetData<int>(typeof(int))));
                }

                // The drop is marked handled whether or not an integer was present.
                e.Handled = true;
            }
        }

        public abstract override LayerType LayerType { get; }

        public virtual void ChangeData(string data)
        {
            this.Data = data;
        }
    }
}
