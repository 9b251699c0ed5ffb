/*
 * Adds lock state and rotation angle, shared by every layer-type menu, to the menu base keyed by
 * LayerType; both are bindable properties that notify on change, and LayerMenuViewModel pushes
 * lock changes into whichever menu is selected.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseLayerMenuViewModel : BaseMenuViewModel<LayerType>
    {
        private bool _isLocked;

        public double _angle;

        public BaseLayerMenuViewModel(IMessenger messenger, LayerType layerType)
            : base(messenger, layerType)
        {
        }
        
        public double Angle
        {
            get { return _angle; }
            set { Set(ref _angle, value); }
        }

        public bool IsLocked
        {
            get { return _isLocked; }
            set { SetProperty(ref _isLocked, value); }
        }
    }
}
