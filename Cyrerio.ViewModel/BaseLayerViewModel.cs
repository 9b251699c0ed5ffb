/*
 * Wraps a layer model for binding: each property reads and writes the model and raises change
 * notification, and changes made on the model side are re-raised under the same name. Selection,
 * lock changes and renames each broadcast a LayerSelectedMessage carrying type, name, lock state
 * and the model's hash code, which the layer menu uses to show the matching sub-menu. Transform
 * events from the view are forwarded as messages. Dispose undoes both the model subscription and
 * the messenger registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Model;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.ViewModel.Message;
using System;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public abstract class BaseLayerViewModel<TLayerModel> : BaseSelectableViewModel, ILayerViewModel<TLayerModel>, IDisposable
         where TLayerModel : BaseLayerModel
    {
        /// <summary>
        /// Activator.CreateInstance needs TLayerModel to have a public parameterless constructor,
        /// otherwise construction throws.
        /// </summary>
        public BaseLayerViewModel(IMessenger messenger)
            : this(messenger, Activator.CreateInstance<TLayerModel>())
        {
        }

        public BaseLayerViewModel(IMessenger messenger, TLayerModel layerModel)
            : base(messenger)
        {
            LayerModel = layerModel;

            // The handler is removed in Dispose; until then the model holds a reference to this
            // view model through the event.
            LayerModel.PropertyChanged += OnPropertyChanged;
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<ChangeNameMessage>(this, OnChangeNameMessage);
        }

        public TLayerModel LayerModel { get; private set; }

        public string Name
        {
            get { return LayerModel.Name; }
            set
            {
                LayerModel.Name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public bool IsLocked
        {
            get { return LayerModel.IsLocked; }
            set
            {
                LayerModel.IsLocked = value;
                RaisePropertyChanged(nameof(IsLocked));
            }
        }

        public double X
        {
            get { return LayerModel.X; }
            set
            {
                LayerModel.X = value;
                RaisePropertyChanged(nameof(X));
            }
        }

        public double Y
        {
            get { return LayerModel.Y; }
            set
            {
                LayerModel.Y = value;
                RaisePropertyChanged(nameof(Y));
            }
        }

        public double Width
        {
            get { return LayerModel.Width; }
            set
            {
                LayerModel.Width = value;
                RaisePropertyChanged(nameof(Width));
            }
        }

        public double Height
        {
            get { return LayerModel.Height; }
            set
            {
                LayerModel.Height = value;
                RaisePropertyChanged(nameof(Height));
            }
        }

        public double Angle
        {
            get { return LayerModel.Angle; }
            set
            {
                LayerModel.Angle = value;
                RaisePropertyChanged(nameof(Angle));
            }
        }

        /// <summary>
        /// A new command instance is created on each read of the property.
        /// </summary>
        public RelayCommand<bool> OnLayerSelectionChangedCommand => new RelayCommand<bool>((isSelected) =>
        {
            IsSelected = isSelected;

            if (isSelected)
            {
                OnSendLayerSelectedMessage();
            }
        });

        public RelayCommand<IFilterTransformChangedEventArgs> OnTransformChangedCommand => new RelayCommand<IFilterTransformChangedEventArgs>((e) =>
        {
            OnTransformChanged(e);
        });

        public abstract LayerType LayerType { get; }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A lock change resends the selection message so the layer menu's lock display follows
            // the model.
            if (e.PropertyName == nameof(IsLocked))
            {
                OnSendLayerSelectedMessage();
            }

            RaisePropertyChanged(e.PropertyName);
        }

        protected virtual void OnTransformChanged(IFilterTransformChangedEventArgs e)
        {
            // Messenger Send runs the handlers synchronously, so the event args are disposed only
            // after every handler returns; handlers must not keep them.
            using (e)
            {
                MessengerInstance.Send(new TransformChangedMessage(e));
            }
        }

        private void OnChangeNameMessage(ChangeNameMessage message)
        {
            // The rename message is broadcast to every layer, so only the selected one applies it
            // and then republishes its selection with the new name.
            if (IsSelected)
            {
                Name = message.Name;

                OnSendLayerSelectedMessage();
            }
        }

        private void OnSendLayerSelectedMessage()
        {
            // The model's hash code serves as the layer's identity in messages, matching what the
            // image layer puts in its crop and replace messages.
            MessengerInstance.Send(new LayerSelectedMessage(LayerType, Name, IsLocked, LayerModel.GetHashCode()));
        }

        public virtual void Dispose()
        {
            // Detach before clearing the reference; after this LayerModel is null, so the wrapping
            // properties must not be read again.
            LayerModel.PropertyChanged -= OnPropertyChanged;
            LayerModel = null;

            MessengerInstance.Unregister(this);

            Cleanup();
        }
    }
}
