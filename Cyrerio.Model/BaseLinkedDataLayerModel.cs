/*
 * Adds a data column index to layers; it starts at -1 until assigned.
 */
namespace Cyrerio.Model
{
    public abstract class BaseLinkedDataLayerModel : BaseLayerModel
    {
        public int ColumnIndex { get; set; } = -1;
    }
}
