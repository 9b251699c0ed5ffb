/*
 * Bounded undo/redo history. New items are appended to a linked list that drops its oldest entry
 * when full. Undone items move onto a redo stack, and redo moves them back. Adding a new item
 * discards any pending redo entries.
 */
using System.Collections.Generic;
using System.Linq;
using Cyrerio.Define.Helper;

namespace Cyrerio.Common.Helper
{
    /// <summary>
    /// 최대 capacity 개의 기록을 가지는 Undo/Redo 관리자
    /// </summary>
    public class UndoRedoManager<T> : IUndoRedoManager<T>
    {
        private readonly int _capacity;
        /// <summary>
        /// Oldest entry first, newest last; a linked list lets the oldest be dropped from the
        /// front.
        /// </summary>
        private readonly LinkedList<T> _undoHistory = new LinkedList<T>();
        private readonly Stack<T> _redoHistory = new Stack<T>();

        public UndoRedoManager(int capacity)
        {
            _capacity = capacity;
        }

        public bool IsCanUndo => _undoHistory.Any();

        public bool IsCanRedo => _redoHistory.Any();

        public bool IsEmpty => !IsCanUndo && !IsCanRedo;

        /// <summary>
        /// With capacity 3 and three items stored, the next AddHistory removes the first item
        /// before appending.
        /// </summary>
        public bool IsFull => _undoHistory.Count >= _capacity;

        public int Count => _undoHistory.Count;

        public T Undo()
        {
            if (!IsCanUndo)
            {
                // An empty history returns default(T), e.g. null for reference types.
                return default(T);
            }

            var item = _undoHistory.Last.Value;
            _undoHistory.RemoveLast();
            _redoHistory.Push(item);
            return item;
        }

        public T Redo()
        {
            if (!IsCanRedo)
            {
                return default(T);
            }

            var item = _redoHistory.Pop();
            _undoHistory.AddLast(item);
            return item;
        }

        public void AddHistory(T item)
        {
            // A new action invalidates the redo branch.
            _redoHistory.Clear();
            if (IsFull)
            {
                _undoHistory.RemoveFirst();
            }
            _undoHistory.AddLast(item);
        }

        public void Clear()
        {
            _undoHistory.Clear();
            _redoHistory.Clear();
        }
    }
}
