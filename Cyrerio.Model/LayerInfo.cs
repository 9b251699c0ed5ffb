/*
 * Immutable snapshot of a layer's hash code, name and lock state, set through the constructor.
 */
namespace Cyrerio.Model
{
    public struct LayerInfo
    {
        public LayerInfo(int hashCode, string name, bool isLocked)
        {
            HashCode = hashCode;
            Name = name;
            IsLocked = isLocked;
        }

        public int HashCode { get; }

        public string Name { get; }

        public bool IsLocked { get; }
    }
}
