/*
 * An element that reports which ElementType it is.
 */
namespace Cyrerio.ViewModel
{
    public interface IBaseElement
    {
        ElementType MenuType { get; }
    }
}
