/*
 * Exposes whether a panel is moving and which cursor to show while it moves.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrerio.UiModule.Interface
{
    public interface IZoomPanel
    {
        bool IsMoving { get; }

        Cursor MovingCursor { get; }
    }
}
