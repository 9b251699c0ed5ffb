/*
 * Read-only rectangle contract giving position and size alongside edge coordinates; nothing here
 * ties the two sets together.
 */
namespace Cyrerio.Define.Data
{
    /// <summary>
    /// 사각형
    /// </summary>
    public interface IRect
    {
        double X { get; }
        double Y { get; }
        double Width { get; }
        double Height { get; }
        double Left { get; }
        double Right { get; }
        double Top { get; }
        double Bottom { get; }
    }
}
