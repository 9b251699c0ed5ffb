/*
 * Generic history contract: AddHistory records items, Undo and Redo return them, and the flags and
 * Count report the history's state.
 */
namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Undo/Redo
    /// </summary>
    public interface IUndoRedoManager<T>
    {
        bool IsCanUndo { get; }

        bool IsCanRedo { get; }

        bool IsEmpty { get; }

        bool IsFull { get; }

        int Count { get; }

        T Undo();

        T Redo();

        void AddHistory(T item);

        void Clear();
    }
}
