namespace Cyrerio.Model
{
    public struct ProperyChangedValue<T>
    {
        public ProperyChangedValue(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
