/*
 * Kinds a canvas reports through LabelType; CanvasModel reports Label.
 */
namespace Cyrerio.Model
{
    public enum LabelType
    {
        Label,
        NameTag,
    }
}
