/*
 * Immutable snapshot of an element's runtime Type, name and lock state, set through the
 * constructor.
 */
using System;

namespace Cyrerio.Model
{
    public struct ElementInfo
    {
        public ElementInfo(Type type, string name, bool isLocked)
        {
            Type = type;
            Name = name;
            IsLocked = isLocked;
        }

        public Type Type { get; }

        public string Name { get; }

        public bool IsLocked { get; }
    }
}
