/*
 * Holds one flag for the visibility of the main window's disable view.
 */
namespace Cyrerio.Model
{
    public class MainWindowModel
    {
        public bool IsDisableViewVisible { get; set; }
    }
}
