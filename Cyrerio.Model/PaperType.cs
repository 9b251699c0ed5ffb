/*
 * Paper sizes whose names BaseCanvasModel parses into width and height in millimetres, such as
 * P72x20 into 72 and 20.
 */
namespace Cyrerio.Model
{
    public enum PaperType
    {
        P72x20,
        P72x48,
        P72x72,
        P72x96,
    }
}
