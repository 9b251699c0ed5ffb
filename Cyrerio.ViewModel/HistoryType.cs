namespace Cyrerio.ViewModel
{
    /// <summary>
    /// Undo or Redo
    /// </summary>
    public enum HistoryType
    {
        Undo,
        Redo,
    }
}
