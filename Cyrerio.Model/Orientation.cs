/*
 * Page orientation that BaseCanvasModel uses to decide which paper side is the width.
 */
namespace Cyrerio.Model
{
    public enum Orientation
    {
        Landscape,
        Portrait,
    }
}
