/*
 * Immutable generic pair of the values before and after a change.
 */
namespace Cyrerio.Model
{
    public struct PropertyChangedValue<T>
    {
        public PropertyChangedValue(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
