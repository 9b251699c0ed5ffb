/*
 * Records a text edit as an undoable step by keeping the old and new Text and Xaml of one text
 * layer. Execute writes the new pair and UnExecute writes the old pair.
 */
using Cyrerio.Model;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class TextEditedCommand : BaseLayerCommand
    {
        private int _layerHashCode;
        private string _oldText;
        private string _newText;
        private string _oldXaml;
        private string _newXaml;

        /// <summary>
        /// Old values are read from the layer when the command is built. It must be created before
        /// the edit reaches the layer, while the hash code still names a TextLayerViewModel.
        /// </summary>
        public TextEditedCommand(IList<ILayerViewModel<BaseLayerModel>> layers,int layerHashCode, string newText, string newXaml) : base(layers)
        {
            var layer = GetLayer(layerHashCode) as TextLayerViewModel;
            _layerHashCode = layerHashCode;
            _oldText = layer.Text;
            _newText = newText;
            _oldXaml = layer.Xaml;
            _newXaml = newXaml;
        }

        public override void Execute()
        {
            var layer = GetLayer(_layerHashCode) as TextLayerViewModel;
            if (layer != null)
            {
                layer.Text = this._newText;
                layer.Xaml = this._newXaml;
            }
        }

        public override void UnExecute()
        {
            var layer = GetLayer(_layerHashCode) as TextLayerViewModel;
            if (layer != null)
            {
                layer.Text = this._oldText;
                layer.Xaml = this._oldXaml;
            }
        }
    }
}
