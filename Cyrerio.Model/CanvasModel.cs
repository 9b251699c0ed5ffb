/*
 * Concrete canvas whose label kind is always Label.
 */
namespace Cyrerio.Model
{
    public class CanvasModel : BaseCanvasModel
    {
        public override LabelType LabelType => LabelType.Label;

        public CanvasModel()
        {
        }
    }
}
