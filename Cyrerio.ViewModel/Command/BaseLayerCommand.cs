/*
 * Common base for undoable layer commands. It holds the layer list only through a weak reference
 * and offers lookups that match a layer by its model's hash code; subclasses supply Execute and
 * UnExecute.
 */
using System;
using System.Collections.Generic;
using Cyrerio.Model;
using System.Linq;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Command
{
    public abstract class BaseLayerCommand : ICommand, IDisposable
    {
        /// <summary>
        /// Weak so a stored command history does not keep the layer collection alive; Layers yields
        /// null once the list has been collected or after Dispose.
        /// </summary>
        private WeakReference<IList<ILayerViewModel<BaseLayerModel>>> _layers;

        public BaseLayerCommand(IList<ILayerViewModel<BaseLayerModel>> layers)
        {
            _layers = new WeakReference<IList<ILayerViewModel<BaseLayerModel>>>(layers);
        }

        protected IList<ILayerViewModel<BaseLayerModel>> Layers
        {
            get
            {
                if (_layers.TryGetTarget(out IList<ILayerViewModel<BaseLayerModel>> layers))
                {
                    return layers;
                }

                return null;
            }
        }

        protected ILayerViewModel<BaseLayerModel> GetLayer(BaseLayerModel layerModel)
        {
            // Returns the first layer whose model hash code equals the given model's, or null when
            // none does.
            return Layers.FirstOrDefault(layer => layer.LayerModel.GetHashCode() == layerModel.GetHashCode());
        }

        protected ILayerViewModel<BaseLayerModel> GetLayer(int hashCode)
        {
            return Layers.FirstOrDefault(layer => layer.LayerModel.GetHashCode() == hashCode);
        }

        public abstract void Execute();

        public abstract void UnExecute();

        public virtual void Dispose()
        {
            _layers.SetTarget(null);
        }
    }
}
